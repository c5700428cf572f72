/*
 * Defines a no-cost ability whose whole effect is a single TurnOrderMusterAll action, built for
 * this match with its flag set to true. Nothing is read from the match or the context here, so
 * every use yields the same one action whatever the state.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;
    
    using Canis.actions;
    using Canis.context;
    using Canis.entities;
    using Canis.utils.ids;

    using IronCanis.match;
    using IronCanis.match.actions;

    using Action = Canis.actions.Action;

    public class AFFC_RallytheMenAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();

        public static string AbilityName = "AFFC_RallytheMenAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFC_RallytheMenAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AFFC_RallytheMenAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            // Because this is an iterator, the action is built only when the caller enumerates the
            // sequence.
            yield return new TurnOrderMusterAll(this.Match, true);
        }

        public override Canis.actions.CostAction Cost(Canis.Match match, Canis.context.Context context)
        {
            return new Canis.actions.NoCostAction(match);
        }
    }
}
