/*
 * Defines an objective ability whose cost chains five UnitsAtLocation checks for the context's
 * house, starting at Harrenhal and continuing through Riverrun, Stoney Sept, Blackwater and
 * Crackclaw Point.
 */
using Canis.actions;
using gamelib.IronCanis.match.actions.CostActions;
using IronCanis.match.entities;
using Canis.utils.ids;
using Canis.context;
using Canis.entities;
using Canis.messages;
using IronCanis.data;

namespace IronCanis.abilities.AFeastForCrows.objectives
{
    public class AFFCNothingbutGhostsAbility : IronObjectiveAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCNothingbutGhostsAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCNothingbutGhostsAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public AFFCNothingbutGhostsAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override CostAction Cost(Canis.Match match, Context context)
        {
            // Resolved once and reused, so all five checks target the same house.
            var house = GetOurHouse(context);
            // Harrenhal is given the count 1 and each of the other four nodes the count 0; each
            // Then is applied to the chain built so far, so the checks link left to right in the
            // written order.
            return new UnitsAtLocation(house, 1, IronNodeIndex.Harrenhal, match).Then(
                       new UnitsAtLocation(house, 0, IronNodeIndex.Riverrun, match)).Then(
                       new UnitsAtLocation(house, 0, IronNodeIndex.StoneySept, match)).Then(
                       new UnitsAtLocation(house, 0, IronNodeIndex.Blackwater, match)).Then(
                       new UnitsAtLocation(house, 0, IronNodeIndex.CrackclawPoint, match));
        }

    }
}
