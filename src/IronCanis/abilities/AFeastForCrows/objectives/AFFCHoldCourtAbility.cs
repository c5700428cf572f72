/*
 * Defines an objective ability whose completion cost is a location check on King's Landing for the
 * house resolved from the calling context.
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
    public class AFFCHoldCourtAbility : IronObjectiveAbilityDefinition
    {
        /// <summary>
        /// Static, so every instance of this class reports this same ID through GetAbilityID.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCHoldCourtAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCHoldCourtAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public AFFCHoldCourtAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }


        public override CostAction Cost(Canis.Match match, Context context)
        {
            // The house comes from GetOurHouse(context), so the checked house follows whoever uses
            // the ability rather than being fixed.
            return new LocationCostAction(GetOurHouse(context), IronNodeIndex.KingsLanding, Match);
        }

    }
}
