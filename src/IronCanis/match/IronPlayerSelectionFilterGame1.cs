/*
 * Scripts a fixed sequence of restrictions on a player's selections as a list of SelectionFilter
 * entries, built with helper methods inherited from IronPlayerSelectionFiltering. init assembles
 * the list, stores it in filters and leaves aiFilters empty. Most entries pair an action with a
 * condition composed from True(), OrderPlacedAt, NumUnitsAt and And.
 */
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.match;
using IronCanis.archetypes;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.Tutorial;

namespace IronCanis.match
{
    public class IronPlayerSelectionFilterGame1 : IronPlayerSelectionFiltering
    {
        /// <summary>
        /// Passes the match and filter name straight to the base; all list setup happens in init.
        /// </summary>
        public IronPlayerSelectionFilterGame1(Canis.Match m, string filterName) : base(m, filterName) { }

        public override void init()
        {
            // The first argument of each entry runs from 1 to 4 across the list, except the final
            // UseValyrianBlade, which passes -1 and a null condition; LeavePowerBehind also passes
            // null. ClearChoices names action types as namespace-qualified strings, so the
            // compiler does not check them against those types, and the same holds for the Muster
            // choice strings.
            List<SelectionFilter> fl = new List<SelectionFilter>
            {
                // A
                AssignOrders(1, IronNodeIndex.Winterfell, VanillaMarchArchetype.archID, True()),
                AssignOrdersDone(1, OrderPlacedAt(IronNodeIndex.Winterfell)),

                // 4
                MarchChoice(1, IronNodeIndex.Winterfell, True()),
                
                MarchResolution(1, IronTypes.Footman, IronNodeIndex.WhiteHarbor, IronNodeIndex.Winterfell, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.WhiteHarbor, 1, true)),

                MarchResolution(1, IronTypes.Footman, IronNodeIndex.MoatCailin, IronNodeIndex.Winterfell, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.MoatCailin, 1, true)),

                MarchResolutionDone(1, True()),

                // 5
                MusterAll(2, IronNodeIndex.WhiteHarbor, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.WhiteHarbor, 2, true)),
                Muster(2, "addFootman.choice", NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.WhiteHarbor, 2, true)),

                MusterAll(2, IronNodeIndex.MoatCailin, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.MoatCailin, 2, true)),
                Muster(2, "addFootman.choice", NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.MoatCailin, 2, true)),

                MusterAll(2, IronNodeIndex.Winterfell, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.MoatCailin, 2)),
                Muster(2, "addKnight.choice", NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.Winterfell, 1, true)),

                AssignOrders(2, IronNodeIndex.MoatCailin, VanillaMarchArchetype.archID, True()),
                AssignOrders(2, IronNodeIndex.WhiteHarbor, VanillaMarchArchetype.archID, True()),
                AssignOrders(2, IronNodeIndex.Winterfell, ConsolidatePowerArchetype.archID, True(), true),
                AssignOrdersDone(2, True()),

                MarchChoice(2, IronNodeIndex.WhiteHarbor, OrderPlacedAt(IronNodeIndex.WhiteHarbor)),

                MarchResolution(2, IronTypes.Footman, IronNodeIndex.MoatCailin, IronNodeIndex.WhiteHarbor, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.WhiteHarbor, 2)),
                MarchResolutionDone(2, And(NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.MoatCailin, 3), OrderPlacedAt(IronNodeIndex.WhiteHarbor))),

                MarchChoice(2, IronNodeIndex.MoatCailin, True()),

                MarchAllResolution(2, IronNodeIndex.GreywaterWatch, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.GreywaterWatch, 3, true)),
                MarchResolutionDone(2, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.GreywaterWatch, 3)),

                // 6
                LeavePowerBehind(2, 0, null),

                // 8

                ChooseCombatCard(2, TutorialVanillaGreatjonUmber.archID),

                // 9
                ClearChoices(3, "IronCanis.match.actions.AssignOrders"),
                BidMaxOnTrack(4, Tracks.Fiefdom),
                ClearChoices(4, "IronCanis.match.actions.AssignOrders"),
                UseValyrianBlade(-1, null),
            };

            // Replaces any list previously held in filters with the one just built.
            filters = fl;
            // A fresh empty list, so this class contributes no AI filters.
            aiFilters = new List<SelectionFilter>();
        }
    }
}
