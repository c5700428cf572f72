using System;
using System.Collections.Generic;
using System.Linq;
using Canis.entities.ai;
using Canis.utils;
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using Networking.selection.messages.outgoing;
using Networking.selection.messages;
using IronCanis.data;
using IronCanis.archetypes.mapArchs;
using IronCanis.data.attributes;
using IronCanis.networking.protobuf;
using IronCanis.match.entities;
using Canis.utils.ids;
using IronCanis.match.targetInformation;
using Canis.attributes;
using Utils;

namespace IronCanis.match.ai
{
    /// <summary>
    /// A Helper Class for the various AIs containing methods to resolve various choices.
    /// </summary>
    public abstract class AIProfile : AIHelperFunctions
    {
        public int distanceScalar = 1;
        public List<int> DontPlayRaidOrdersOnRounds = new List<int>();
        /// <summary>
        /// Difficulty represents how many things the AI is permitted to do in each diplomacy phase. This should be set in all child profiles
        /// </summary>
        public int Difficulty { get; set; }
        /// <summary>
        /// Personality represents how daring the AI is permitted to be in each diplomacy phase. This should be set in all child profiles
        /// </summary>
        public IronAIPlayer.Types.Personality Personality { get; set; }
        /// <summary>
        /// trustworthiness combined with agreeableness to determine if they agree to betray their allies.
        /// </summary>
        public int trustworthiness;
        /// <summary>
        /// agreeableness + willingness to betray an ally to deter working against them determines if they work against their allies.
        /// </summary>
        public int agreeableness;
        /// <summary>
        /// Indicates whether to ignore a valuable point in a region below a strength threshold when choosing target.
        /// </summary>
        public bool ignoreValuableTargetStr;
        /// <summary>
        /// Indicates whether this AI will play raid these rounds
        /// </summary>
        public bool DontPlayOrders;
        
        /// <summary>
        /// Generic function to Make a choice based on a selection message and context
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="context"></param>
        public abstract void MakeChoice(SelectionMessage selection, AIChoiceContext context);
        
        /// <summary>
        /// An event handler to trigger any functionality needed at the beginning of the turn for Allies, dispelling various forms of ill-will, etc.
        /// </summary>
        public virtual void StartOfRoundAllianceTrigger() { return; }
        
        /// <summary>
        /// An event handler to trigger based on victory points that an alliance has been declared. This default implementation does nothing.
        /// </summary>
        /// <param name="amt">The number of victory points gained by the ally that were a violation.</param>
        public virtual void VPAllianceTrigger(int amt) { }

        /// <summary>
        /// An event handler to modify behavior when an alliance has been broken. This default implementation does nothing.
        /// </summary>
        /// <param name="acctID"></param>
        public virtual bool HadAllianceBroken(AccountID acctID) { return false; }
        
        /// <summary>
        /// Get whether the AI is allied with a player
        /// </summary>
        /// <returns></returns>
        public virtual bool IsAlliedWith(AccountID acctID) { return false; }
        
        /// <summary>
        /// How agreeable is the AI towards this player
        /// </summary>
        /// <param name="requester"></param>
        /// <returns></returns>
        public virtual int GetAgreeableness(AccountID requester) { return 0; }
        
        /// <summary>
        /// Can this player's allied make any claims on their behavior?
        /// </summary>
        /// <returns></returns>
        public virtual bool IsTrustworthy() { return false; }

        protected void DoneChoosing(SelectionWithTargetsRequired swtr, AIChoiceContext context)
        {
            // A null source entity with an empty response array is the "no choice" reply to a
            // targeted selection.
            context.match.Write(new SelectionWithTargets(swtr, null, Array.Empty<EntityListTargetResponse>()), null);
        }
        
        protected void DoneChoosingMove(MoveSelectionRequired msr, AIChoiceContext context)
        {
            // A null MoveChoice with the request's GameID and Counter echoed back is the "no move"
            // reply.
            context.match.Write(new MoveSelection(msr.GameID, null, msr.Counter), null);
        }

        /// <summary>
        /// Choose an order to give and a force to send it to.
        /// </summary>
        /// <param name="defaultswtr"></param>
        /// <param name="context"></param>
        /// <param name="order">"Raid"</param>
        /// <param name="location">BayOfIce</param>
        protected void AssignOrderTo(SelectionWithTargetsRequired defaultswtr, AIChoiceContext context,OrderTypes order,ArchetypeID location,bool starOrder=false)
        {
            // An entity with no ArchID attribute reads as BayofIceMapNode.archID, so it matches
            // when location is that archetype. With starOrder false only the order type is
            // checked; with true the entity also needs HasStar, which defaults to false.
            FullSelection(defaultswtr, context, ent=>ent.GetAttributeValue(IronAttributes.ArchID,BayofIceMapNode.archID)==location,ent=>{var hasOrders=ent.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(order);var hasStar=true; if(starOrder)hasStar=ent.GetAttributeValue(IronAttributes.HasStar,false);return hasOrders&&hasStar;});
        }
        /// <summary>
        /// Move a specified number of units of a type to a location.
        /// </summary>
        /// <param name="defaultswtr"></param>
        /// <param name="context"></param>
        /// <param name="unitType"></param>
        /// <param name="location"></param>
        /// <param name="count"></param>
        protected void MoveUnitTypeTo(MoveSelectionRequired defaultswtr, AIChoiceContext context,IronTypes unitType, ArchetypeID location,int count)
        {
            MoveSelection(defaultswtr, context, ent=>ent.IronType()==unitType,ent=>ent.GetAttributeValue(IronAttributes.ArchID,BayofIceMapNode.archID)==location,count);
        }

        protected void MoveUnitTypeFromTo(MoveSelectionRequired defaultswtr, AIChoiceContext context,IronTypes unitType,ArchetypeID source,ArchetypeID location,int count)
        {
            // A unit with no Parent yields null here, so it never matches a non-null source.
            MoveSelection(defaultswtr, context, ent=>ent.IronType()==unitType&&ent.Parent?.GetAttributeValue(IronAttributes.ArchID,BayofIceMapNode.archID)==source,ent=>ent.GetAttributeValue(IronAttributes.ArchID,BayofIceMapNode.archID)==location,count);
        }

        /// <summary>
        /// Will choose the first target of a given archetype of the first entity in the TargetMap that has targets.
        /// </summary>
        /// <param name="defaultswtr"></param>
        /// <param name="context"></param>
        /// <param name="archID"></param>
        protected void IgnoreFirstChooseArchetype(SelectionWithTargetsRequired defaultswtr, AIChoiceContext context,ArchetypeID archID)
        {
            // firstElement accepts everything, so the first entity with any targets is taken. If
            // none of its targets have archID, nothing else is tried and the empty reply is sent.
            FullSelection(defaultswtr, context, ent=>true,ent=>ent.GetAttributeValue(IronAttributes.ArchID,BayofIceMapNode.archID)==archID);
        }
        /// <summary>
        /// Select N number of units to move and a destination
        /// </summary>
        /// <param name="msr"></param>
        /// <param name="context"></param>
        /// <param name="firstElement"></param>
        /// <param name="secondElement"></param>
        /// <param name="count"></param>
        protected void MoveSelection(MoveSelectionRequired msr,AIChoiceContext context,Func<Entity,bool> firstElement,Func<Entity,bool> secondElement,int count)
        {
            MoveKey firstelement=null;EntityID destinationID=null;
            foreach(var unitset in msr.TargetMap)
            {   
                // The unit set must hold exactly count units. For example, with count 2, sets of 1
                // or 3 units are skipped even if every unit matches.
                if(unitset.entityIds.Length==count)
                {
                    if(unitset.entityIds.All(entID=>{var ent=match.Entities[entID];return firstElement(ent);}))
                    {
                        // Unit sets whose targetInfo is any other type are skipped without error.
                        if(unitset.targetInfo is IronCombatTargetInformation icti)
                        {
                            destinationID=icti.ValidTargets.FirstOrDefault(entID=>{var ent=match.Entities[entID];return secondElement(ent);});
                            // The first unit set with a matching destination wins. Later sets are
                            // not examined.
                            if(destinationID!=null){firstelement=unitset;break;}
                        }
                    }
                }
            }
            if(firstelement!=null)
            {
                
                MoveChoice mc = new MoveChoice
                {
                    unitsToMove=firstelement.entityIds.ToList(),
                    destination=destinationID
                };
                context.match.Write(new MoveSelection(msr.GameID,mc,msr.Counter),null);
                
                // The return keeps the empty reply below from being written as a second response.
                return;
            }
            DoneChoosingMove(msr,context);
        }
        /// <summary>
        /// Takes the first unit with a specified property (firstElement) that has targets and chooses the first of its targets with another property (secondElement). If none of that unit's targets match, no further units are tried.
        /// </summary>
        /// <param name="swtr"></param>
        /// <param name="context"></param>
        /// <param name="firstElement"></param>
        /// <param name="secondElement"></param>
        protected void FullSelection(SelectionWithTargetsRequired swtr,AIChoiceContext context,Func<Entity,bool> firstElement,Func<Entity,bool> secondElement)
        {
            bool hasBeenSet=false;
            foreach(var target in swtr.TargetMap)
            {
                
                EntityID entID=target.Key;
                TargetInformation[] targetInfo=target.Value;
                //get the dictionary key -EntityID and Value -Targets TargetInfo
                //EntityListTargetInformation contains the IP and a list of entity ids to choose from.
                if(this.match.Entities.TryGetValue(entID, out var e)&&firstElement(e))
                {//Grab that ID out of the match and see if it is the target of the Order.
                    if(targetInfo.Any())
                    {
                        // Only the first TargetInformation is read, and it is cast straight to
                        // EntityListTargetInformation; any other kind there throws
                        // InvalidCastException.
                        foreach(EntityID t in ((EntityListTargetInformation)targetInfo[0]).ValidTargets)
                        {//grab our second target from the match and breakup the if statement for easier reading.
                            Entity altEnt = this.match.Entities[t];
                            if(secondElement(altEnt))
                            {
                                hasBeenSet=true;
                                EntityListTargetResponse[] elists =
                                {
                                  new EntityListTargetResponse(new EntityID[]{t}),
                                  
                                };
                                context.match.Write(new SelectionWithTargets(swtr, entID, elists), null);
                                break;
                            }
                        }
                        // This break runs whether or not a target matched, so only the first
                        // entity passing firstElement that has any targets is ever tried;
                        // TargetMap enumeration order decides which one.
                        break;
                    }
                }
            }
            // Every call writes exactly one response. If no target was chosen, an empty selection
            // is sent so the request is still answered.
            if(!hasBeenSet)
            {
                DoneChoosing(swtr, context);
            }
            
        }

        /// <summary>
        /// Picks a random source entity passing filterOne and a random target passing filterTwo.
        /// Unlike FullSelection, it moves on to the next source when a source has no passing
        /// target.
        /// </summary>
        protected void RandomChoiceWithFilteredTargets(SelectionWithTargetsRequired swtr, AIChoiceContext context, Func<Entity, bool> filterOne, Func<Entity, bool> filterTwo)
        {
            var hasBeenSet = false;
            // filterOne looks entities up through the indexer, so every TargetMap key is read from
            // match.Entities before any TryGetValue check.
            var shuffledElements = swtr.TargetMap.ToList()
                .Where(tuple => filterOne(this.match.Entities[tuple.Key])).ToList();
            // The shuffle seed is drawn from the match's Random, so each call advances that
            // generator and the order follows the match's random sequence.
            shuffledElements.Shuffle(this.match.Random.Next());
            foreach(var target in shuffledElements)
            {
                EntityID entID=target.Key;
                TargetInformation[] targetInfo=target.Value;
                if(this.match.Entities.TryGetValue(entID, out var e) && targetInfo.Any())
                {//grab our second target from the match and breakup the if statement for easier reading.
                    var newSelected = ((EntityListTargetInformation)targetInfo[0]).ValidTargets.Select(targetID => this.match.Entities[targetID]).Where(ent =>
                        filterTwo(ent)).ToList();
                    // Shuffling and then taking First picks a uniformly placed matching target
                    // rather than the first in ValidTargets order.
                    newSelected.Shuffle(this.match.Random.Next());
                    if(newSelected.Any())
                    {
                        hasBeenSet = true;
                        EntityListTargetResponse[] elists =
                        {
                            new EntityListTargetResponse(new EntityID[]{newSelected.First().EntityID}),
                        };
                        context.match.Write(new SelectionWithTargets(swtr, entID, elists), null);
                        break;
                    }
                }
            }
            // As in FullSelection, a call that finds no pair still writes the empty selection, so
            // one response is always sent.
            if(!hasBeenSet)
            {
                DoneChoosing(swtr, context);
            }
        }
    }
}
