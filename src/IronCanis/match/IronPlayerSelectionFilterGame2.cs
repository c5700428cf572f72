/*
 * Builds a longer scripted list of SelectionFilter entries with the inherited helper methods,
 * covering muster, march, combat card, bidding, tie-break, raid and order steps under first
 * arguments 1 to 4. Many conditions chain entries together, so that an order at one node waits,
 * through OrderPlacedAt, on the node used by the entry before it. init stores the list in filters
 * and clears aiFilters.
 */
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.match;
using IronCanis.archetypes;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.Tutorial;

namespace IronCanis.match
{
    public class IronPlayerSelectionFilterGame2 : IronPlayerSelectionFiltering
    {
        /// <summary>
        /// Forwards the match and filter name to the base; the list is built only in init.
        /// </summary>
        public IronPlayerSelectionFilterGame2(Canis.Match m, string filterName) : base(m, filterName) { }

        /// <summary>
        /// Rebuilds both lists on each call, so calling it again discards earlier entries.
        /// </summary>
        public override void init()
        {
            // Several conditions nest And; for example, the group-3 ship muster needs Knights at
            // both Winterfell and FlintsFinger and PhaseIs Westeros all at once. In group 3 the
            // orders run FlintsFinger, SunsetSea, Winterfell, BayOfIce, and each is guarded by an
            // order at the previous node. Group 4 runs Winterfell, FlintsFinger, BayOfIce,
            // SunsetSea in the same way, and its AssignOrdersDone waits on BayOfIce. Phase values
            // are cast from IronPhases to int when passed to PhaseIs. The final UseValyrianBlade
            // entry is the one IronPlayerSelectionFilterGame2Reload uses as its whole list.
            List<SelectionFilter> fl = new List<SelectionFilter>
            {
                // A
                AssignOrders(1, IronNodeIndex.Winterfell, ConsolidatePowerPlusArchetype.archID, True(), true),
                AssignOrdersDone(1, OrderPlacedAt(IronNodeIndex.Winterfell)),

                // 4
                MusterOrConsolidate(1, 0),
                Muster(1, "addShipToPort.choice", True()),
                MusterInSea(1, IronNodeIndex.BayOfIce),

                AssignOrders(2, IronNodeIndex.BayOfIce, VanillaMarchArchetype.archID, True()),
                AssignOrders(2, IronNodeIndex.Winterfell, VanillaMarchArchetype.archID, True()),

                AssignOrdersDone(2, And(OrderPlacedAt(IronNodeIndex.BayOfIce), OrderPlacedAt(IronNodeIndex.Winterfell))),

                MarchChoice(2, IronNodeIndex.Winterfell, NumUnitsAt(FamilyHouses.Stark,IronNodeIndex.Winterfell, 2)),

                MarchResolution(2, IronTypes.Footman, IronNodeIndex.FlintsFinger, IronNodeIndex.Winterfell, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.Winterfell, 2)),

                MarchResolutionDone(2, And(NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.Winterfell, 2, true), OrderPlacedAt(IronNodeIndex.Winterfell))),

                // 5
                ChooseCombatCard(2, TutorialVanillaRooseBolton.archID),
                MarchChoice(2, IronNodeIndex.BayOfIce, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.BayOfIce, 2)),

                MarchAllResolution(2, IronNodeIndex.SunsetSea, And(NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.SunsetSea, 2, true), OrderPlacedAt(IronNodeIndex.Winterfell, true))),
                MarchResolutionDone(2, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.SunsetSea, 2)),

                // Phase 7
                MusterAll(3, IronNodeIndex.FlintsFinger, UnitOfTypeAt(IronNodeIndex.FlintsFinger, IronTypes.Knight, true)),
                Muster(3, "upgradeFootman.Knight.choice", UnitOfTypeAt(IronNodeIndex.FlintsFinger, IronTypes.Knight, true)),

                MusterAll(3, IronNodeIndex.Winterfell, UnitOfTypeAt(IronNodeIndex.Winterfell, IronTypes.Knight, true)),
                Muster(3, "upgradeFootman.Knight.choice", UnitOfTypeAt(IronNodeIndex.Winterfell, IronTypes.Knight, true)),

                MusterAll(3, IronNodeIndex.Winterfell, And(UnitOfTypeAt(IronNodeIndex.Winterfell, IronTypes.Knight), UnitOfTypeAt(IronNodeIndex.FlintsFinger, IronTypes.Knight))),

                Muster(3, "addShipToPort.choice", And(And(UnitOfTypeAt(IronNodeIndex.Winterfell, IronTypes.Knight), UnitOfTypeAt(IronNodeIndex.FlintsFinger, IronTypes.Knight)),PhaseIs((int)IronPhases.Westeros))),
                MusterInSea(3, IronNodeIndex.BayOfIce),

                // 8
                BidOnTrack(3, Tracks.IronThrone, 3),
                BidOnTrack(3, Tracks.Fiefdom, 3),
                SkipTieBreaking(3, Tracks.Fiefdom),
                AssignOrders(3, IronNodeIndex.FlintsFinger, DefenseArchetype.archID, True(), true),
                AssignOrders(3, IronNodeIndex.SunsetSea, RaidArchetype.archID, OrderPlacedAt(IronNodeIndex.FlintsFinger)),
                AssignOrders(3, IronNodeIndex.Winterfell, ConsolidatePowerPlusArchetype.archID, OrderPlacedAt(IronNodeIndex.SunsetSea)),
                AssignOrders(3, IronNodeIndex.BayOfIce, SupportArchetype.archID, OrderPlacedAt(IronNodeIndex.Winterfell)),
                AssignOrdersDone(3, True()),

                RaidChoice(3, IronNodeIndex.SunsetSea, IronNodeIndex.IronmansBay),

                ChooseCombatCard(3, CatelynStark.archID),

                MusterOrConsolidate(3, 0),
                Muster(3, "addSiegeEngine.choice", PhaseIs((int)IronPhases.Action)),

                // 9
                AssignOrders(4, IronNodeIndex.Winterfell, VanillaMarchArchetype.archID, OrderPlacedAt(IronNodeIndex.Winterfell, true), true, true),
                AssignOrders(4, IronNodeIndex.FlintsFinger, VanillaMarchArchetype.archID, OrderPlacedAt(IronNodeIndex.Winterfell), true, true),
                AssignOrders(4, IronNodeIndex.BayOfIce, RaidArchetype.archID, OrderPlacedAt(IronNodeIndex.FlintsFinger), true, true),
                AssignOrders(4, IronNodeIndex.SunsetSea, VanillaMarchArchetype.archID, OrderPlacedAt(IronNodeIndex.BayOfIce), true, true),
                AssignOrdersDone(4, OrderPlacedAt(IronNodeIndex.BayOfIce), true),

                RaidChoice(4, IronNodeIndex.BayOfIce, IronNodeIndex.GreywaterWatch),

                ClearChoices(4, "IronCanis.match.actions.ActionPhase.MarchChoice"),
                UseValyrianBlade(4, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.Pyke, 3)),
            };

            // Replaces filters with the list just built.
            filters = fl;
            // Empty, so no AI filters come from this class.
            aiFilters = new List<SelectionFilter>();
        }
    }
}
