/*
 * Defines an objective ability whose cost is three chained location checks, Searoad Marches,
 * Blackwater and The Reach, for the house taken from the context.
 */
using Canis.actions;
using gamelib.IronCanis.match.actions.CostActions;
using IronCanis.data;
using IronCanis.match.entities;
using Canis.utils.ids;
using Canis.context;
using Canis.entities;
using Canis.messages;

namespace IronCanis.abilities.AFeastForCrows.objectives
{
    public class AFFCPulltheWeedsAbility : IronObjectiveAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCPulltheWeedsAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCPulltheWeedsAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public AFFCPulltheWeedsAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override CostAction Cost(Canis.Match match, Context context)
        {
            // Looked up once so the three checks share one house value.
            var house = GetOurHouse(context);
            // Each Then is applied to the chain built so far, so the nodes link in the written
            // order; adding a location means appending another Then.
            return new LocationCostAction(house, IronNodeIndex.SearoadMarches, Match).Then(
                       new LocationCostAction(house, IronNodeIndex.Blackwater, Match)).Then(
                       new LocationCostAction(house, IronNodeIndex.TheReach, Match));
        }

    }
}
