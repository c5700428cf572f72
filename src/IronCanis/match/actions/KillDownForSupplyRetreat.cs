/*
 * Before the defending side of the current combat retreats, works out how many of its units must
 * be destroyed so that the retreated army fits the supply limit, then discards them and retreats
 * the rest. The playmat's combat info supplies both players and the combat zone, and the context
 * target is the retreat destination. The private check is re-run for a shrinking retreat size, one
 * unit per loop pass, and the number of failed passes becomes the kill count.
 */
using IronCanis.match.entities;
using Canis.actions;
using Canis;
using System.Linq;
using Canis.entities;
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.data.attributes;
using gamelib.IronCanis.entities;
using lib.IronCanis.match.actions;

namespace IronCanis.match.actions
{
    public class KillDownForSupplyRetreat : global::Canis.actions.Action
    {
        public KillDownForSupplyRetreat(global::Canis.Match m) : base(m)
        {
        }

        public override IEnumerable<Action> execute()
        {
            IronPlaymat playmat = ((IronPlaymat)Match.Playmat);
            CombatInfo combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            IronPlayer defender = combatInfo.DefenderPlayer(Match);
            IronPlayer attackingPlayer = combatInfo.AttackerPlayer(Match);
            IronMapNode combatZone = combatInfo.GetCombatZoneEntity(Match);
            FamilyHouses defenderHouse = defender.House();
            // prune combat units until we have 2 or less units OR a valid supply limit
            Entity destinationAfterPruningUnits = context.Target;
            // Materialised once: this list is both counted and later handed to the discard
            // actions.
            var defenderDefendingUnitsInCombatZone = playmat.FriendlyWarPieces(defenderHouse, combatZone).ToList();
            int unitsThatRetreat = defenderDefendingUnitsInCombatZone.Count;
            int defenderUnitsAlreadyInDestination = playmat.FriendlyWarPieces(defenderHouse, destinationAfterPruningUnits).Count();
            int unitsToKill = 0;
            // Each failed check drops one retreating unit and counts it as a kill. Example: with 4
            // units retreating and 1 already at the destination, if combined sizes 5 and 4 fail
            // and 3 passes, then unitsToKill is 2 and unitsThatRetreat is 2.
            while (!CheckForRetreatSupplyLimit(defender, combatZone, unitsThatRetreat, defenderUnitsAlreadyInDestination,  destinationAfterPruningUnits))
            {
                unitsThatRetreat -= 1;
                unitsToKill += 1;
            }
            // When no unit can retreat there is nothing to choose, so every defending unit is
            // discarded directly. Otherwise the attacking player picks which unitsToKill units are
            // discarded.
            if(unitsThatRetreat == 0)
            {
                foreach(var unit in defenderDefendingUnitsInCombatZone)
                {
                    yield return new CombatDiscardPiece(attackingPlayer, Match, false).Targeting(unit);
                }
            }
            else
            {
                yield return new ChooseCombatUnitsToDiscard(attackingPlayer, defender, 
                    defenderDefendingUnitsInCombatZone, unitsToKill, Match, false);
            }
            // Yielded after the discard actions in both branches, with the destination as its
            // target.
            yield return new RetreatAllWarPiecesOfHouseTo(Match, combatZone, defenderHouse).Targeting(destinationAfterPruningUnits);
        }

        /// <summary>
        /// Returns whether putting increment more units into a destination that already holds
        /// destinationArmySize units keeps the player within supply. One other army of equal size
        /// stands for the destination and is removed. The combined size is appended, and the list
        /// is checked against the Supply attribute, which defaults to 0. Combined sizes below 2
        /// pass without any check.
        /// </summary>
        private bool CheckForRetreatSupplyLimit(IronPlayer player, Entity combatZone, 
            int increment, int destinationArmySize, Entity destination)
        {
            // 1: If ARMY SIZE is 1 or less, nothing to check
            if(destinationArmySize + increment < 2)
            {
                return true;
            }
            // 2: Capture, Destination ARMY SIZE, minus destination
            // 3: The current SUPPLY LIMIT at this planmat
            int[] remainingOtherArmySizes = player.GetOtherArmySizes(combatZone).ToArray();

            for(int i = 0; i < remainingOtherArmySizes.Length; i++)
            {
                // Matching is by size only: with other armies [2, 3, 2] and a destination size of
                // 2, the first 2 becomes 0 and the filter below leaves [3, 2].
                if(remainingOtherArmySizes[i] == destinationArmySize)
                {
                    remainingOtherArmySizes[i] = 0;
                    break; // we remove first instance
                }
            }

            // Drops the zeroed entry along with any other non-positive sizes before the supply
            // check.
            remainingOtherArmySizes = ((IEnumerable<int>)remainingOtherArmySizes).Where(a => a > 0).ToArray();

            int supply = player.GetAttributeValue<int>(IronAttributes.Supply, 0);

            // 5: Check SUPPLY LIMIT
            bool validSupply = player.validSupplyCheck(((IEnumerable<int>)remainingOtherArmySizes)
                .Append(destinationArmySize + increment).ToList(), supply);

            // Ports also cap the combined army at 3, so 2 units already there plus 2 retreating
            // fails even with valid supply.
            if(destination.IronType() == IronTypes.Port)
            {
                return validSupply && (destinationArmySize + increment) <= 3;
            }

            return validSupply;
        }
    }
}
