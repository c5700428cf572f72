/*
 * Resolves a raid order from a client selection response. The response's entityID names the space
 * of the raiding order. Its first target response lists the space whose order is raided, and an
 * empty list means the raid was waived. The raiding order is activated and the raided order goes
 * back to its owner; raiding a Consolidate Power order also moves power from its owner to the
 * raider. Log and tutorial actions follow, then the raiding order is deactivated and handled by
 * the waived or raided path, and a "PostRaid" event fires.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using Canis.attributes;
    using Canis.entities;
    using Canis.events;
    using Canis.utils.ids;
    using archetypes;
    using data;
    using data.attributes;
    using gamelib.IronCanis.entities;
    using match.entities;
    using Networking.selection.messages.outgoing;
    using Networking.selection.targetresponse;
    
    /// <summary>
    /// An action to Resolve a Raid by revealing the order, calculating the results, and finishing the action.
    /// </summary>
    public class ResolveRaid : Action {
        public ResolveRaid(Match m) 
                : base(m) {
        }
        
        public override IEnumerable<Action> execute() {
            IronMatch im = (IronMatch)this.Match;
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;
            
            EntityIDTargetResponses responses = this.context.GetTarget<EntityIDTargetResponses>();
            Entity orderToResolveSpace;
            // A null or unknown entityID yields nothing at all, not even PostRaid.
            if (responses.entityID != null && this.Match.Entities.TryGetValue(responses.entityID, out orderToResolveSpace)) {
                Entity orderToResolve = ip.GetOrder(orderToResolveSpace);
                IronPlayer player = (IronPlayer)orderToResolve.OwningPlayer;
                
                // Activate the selected Order.
                yield return this.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, true, this.Match), orderToResolve);
                // The cast expects the first target response to be an EntityListTargetResponse,
                // and First requires at least one target response.
                EntityListTargetResponse selections = (EntityListTargetResponse) responses.targetResponses.First();
                // Starts true and is cleared only once a raid target has been found. It chooses
                // between the waived and the normal return paths below.
                bool wasWaived = true;
                Entity destEnt;
                if (selections.EntityList.Any() && this.Match.Entities.TryGetValue(selections.EntityList.First(), out destEnt)) {
                    Entity orderToDestroy = ip.GetOrder(destEnt);
                    // Captured before the move below, because afterwards the raided order's parent
                    // is its owner's order pool rather than the raided area.
                    Entity raidLocation = orderToDestroy.Parent;
                    wasWaived = false;

                    IronPlayer otherPlayer = (IronPlayer)orderToDestroy.OwningPlayer;

                    yield return AddTimeForAnimations.FromSeconds(2, this.Match);

                    SequenceHelper sh = new SequenceHelper("RaidOrderDestroyed", this.Match);
                    sh.Has<AccountID>(IronAttributes.InteractionPlayer1, player.AccountID);
                    sh.Has<AccountID>(IronAttributes.InteractionPlayer2, otherPlayer.AccountID);
                    // The sequence names the raider as the first interaction player and the raided
                    // player as the second.
                    yield return sh.Start();
                    // Move the raided order back to its owner's order pool.
                    yield return this.Targeting(new Move(otherPlayer.OrderPool, this.Match), orderToDestroy);
                    yield return sh.Stop();

				    // they have the consolidate power ability order
				    if(orderToDestroy.OrderTypes().Contains(OrderTypes.ConsolidatePower)) {
					    // gain a power token
					    SequenceHelper gainPower = new SequenceHelper("ConsolidatePowerSequence", this.Match);
					    gainPower.Has(IronAttributes.EntityIDAttribute, orderToResolve.Parent.EntityID);
					    yield return AddTimeForAnimations.FromSeconds(2, this.Match);
					    yield return gainPower.Start();
					    // The raider gains exactly one power token.
					    yield return this.Targeting(new GainPowerToken(this.Match, 1), player);
					    yield return gainPower.Stop();

					    // With removeToken true, this runs RemovePowerToken at its default amount
					    // of 1. The loss is capped by how many tokens the raided player's pool
					    // holds, so an empty pool loses nothing.
					    yield return new RaidPower(this.Match, otherPlayer, raidLocation, true);

                        IEnumerable<Action> pillageMessages = im.gameLogManager.SendPillageMessage(player.House(), otherPlayer.House(), raidLocation);
                        foreach (Action action in pillageMessages) {
                            yield return action;
                        } 
				    }
                    else {
                        IEnumerable<Action> raidMessages = im.gameLogManager.SendRaidMessage(player.House(), otherPlayer.House(), raidLocation);
                        foreach (Action action in raidMessages) {
                            yield return action;
                        }
                    }

                    // Progress the tutorial.
                    foreach (Action a in TutorialCampaignEventEmitter.ResolveRaid(orderToDestroy, raidLocation, im)) {
                        yield return a;
                    }
                }
                // Deactivation happens on both the raided and the waived paths.
                yield return this.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, this.Match), orderToResolve);

                // Move Order to its owner's order pool.
                Action moveAction = this.Targeting(new Move(player.OrderPool, this.Match), orderToResolve);
                if (wasWaived) {
                    // If supportOne, skip passingCheck and just pass them.
                    if (orderToResolve.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value == RaidSupportOneArchetype.archID) {
                        yield return this.Targeting(new ChangeAttribute<bool?>(IronAttributes.HasPassed, true, this.Match), orderToResolve);
                    }
                    else {
                        // Wait for anims...
                        yield return AddTimeForAnimations.FromSeconds(2, this.Match);
                        // Play the waived order sequence.
                        SequenceHelper sh = new SequenceHelper("OrderWaived", this.Match);
                        yield return sh.Start();
                        yield return moveAction;
                        yield return sh.Stop();
                    }
                }
                else {
                    yield return moveAction;
                }

                // PostRaid fires whenever a valid raiding order was resolved, whether or not the
                // raid was waived.
                yield return this.Fire(new Event("PostRaid"), this.Match);
            }
        }
    }
}
