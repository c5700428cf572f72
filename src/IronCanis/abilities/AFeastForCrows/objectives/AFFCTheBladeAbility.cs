/*
 * Defines an objective ability whose cost is a ControlToken check on the Fiefdom track for the
 * context's house, and which always reports itself as close to complete.
 */
using Canis.actions;
using gamelib.IronCanis.match.actions.CostActions;
using Canis.utils.ids;
using Canis.context;
using Canis.entities;
using Canis.messages;
using IronCanis.match.entities;
using IronCanis.data;

namespace IronCanis.abilities.AFeastForCrows.objectives
{
    public class AFFCTheBladeAbility : IronObjectiveAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCTheBladeAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCTheBladeAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public AFFCTheBladeAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override CostAction Cost(Canis.Match match, Context context)
        {
            // Builds a fresh ControlToken for the Fiefdom track and the resolved house on each
            // call.
            return new ControlToken(GetOurHouse(context), Tracks.Fiefdom, match);
        }

        public override bool CloseToComplete()
        {
            // Returns true unconditionally, without looking at match state or the cost.
            return true;
        }
    }
}
