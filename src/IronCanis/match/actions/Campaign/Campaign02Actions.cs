/*
 * Sets up a campaign scenario in two steps. First it registers a reaction that musters a Footman
 * at the combat zone for the human player on the UnitDestroyed_Stark event. Then it yields a
 * LockedArea flip for ten map areas. The player lookup, the area lookups and the flips all happen
 * lazily as the caller enumerates execute, after the reaction has been yielded.
 */
using IronCanis.match.entities;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.match.targetpickers;
using Canis.messages.effect;
using Networking.selection.messages.outgoing;
using Canis.events;

namespace IronCanis.match.actions.Campaign
{
    public class Campaign02Actions : Canis.actions.Action
    {
        public Campaign02Actions(Match m) : base(m){
        }

        public override System.Collections.Generic.IEnumerable<Action> execute()
        {            
            // Picks the first non-AI player in turn order; if every player is AI, humanPlayer
            // stays null and that null is what the muster action targets.
            IronPlayer humanPlayer = null;
            foreach (IronPlayer p in ((IronMatch)Match).TurnOrderedPlayers){
                if(!p.IsAI){ humanPlayer = p;break; }
            }

            yield return new WhenAction(new Event("UnitDestroyed_Stark"), 
                                        new MusterUnitAtCombatZone(Match, IronCanis.data.IronTypes.Footman)
                                            .Targeting(humanPlayer), Match);

            // flip Dornish Marches, Oldtown, Three Towers, Prince's Pass, Starfall, The Boneway, Salt Shore, Yronwood, Sunspear, Storm's End

            var areaIndecies = new System.Collections.Generic.List<IronNodeIndex>(){
                        IronNodeIndex.DornishMarches, 
                        IronNodeIndex.Oldtown,
                        IronNodeIndex.ThreeTowers, 
                        IronNodeIndex.PrincesPass,
                        IronNodeIndex.Starfall, 
                        IronNodeIndex.TheBoneway, 
                        IronNodeIndex.SaltShore, 
                        IronNodeIndex.Yronwood,
                        IronNodeIndex.Sunspear, 
                        IronNodeIndex.StormsEnd };

            // Each index is resolved to its map node entity, and one FlipBoolAttr with value true
            // is yielded per area, in list order.
            foreach (IronNodeIndex index in areaIndecies){
                Entity area = ((IronPlaymat) Match.Playmat).GetMapNodeWithIndex(index);
                yield return new FlipBoolAttr(IronAttributes.LockedArea, true, Match).Targeting(area);
            }
        }

    }
}
