/*
 * Defines an objective ability whose cost is a ControlOpposingHomeArea check built for the house
 * taken from the context.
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
    public class AFFCHomeInvasionAbility : IronObjectiveAbilityDefinition
    {
        /// <summary>
        /// One shared ID per class, created when the type is first initialised and returned by
        /// GetAbilityID for every instance.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCHomeInvasionAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCHomeInvasionAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        /// <summary>
        /// Rebuilds the ability from a SerializedEntity under its parent, with all the work done by
        /// the base class.
        /// </summary>
        public AFFCHomeInvasionAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }


        public override CostAction Cost(Canis.Match match, Context context)
        {
            return new ControlOpposingHomeArea(GetOurHouse(context), match);
        }

    }
}
