/*
 * Builds a free ability that gives one player, the one returned by GetValyrianSwordPlayer, a
 * choice between running a simultaneous supply-and-reconcile step and doing nothing.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.messages;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace IronCanis.abilities.WesterosAbilities
{
    public class PuttotheSwordAbility: IronAbilityDefinition
    {
        /// <summary>
        /// One id is shared by every instance, and "new" hides the base class member, so code
        /// reading it through the base type gets the base id while GetAbilityID returns this one.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "PuttotheSwordAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return PuttotheSwordAbility.AbilityID;
        }

        public PuttotheSwordAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public PuttotheSwordAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // Yields exactly one action; the cast requires this.Match to be an IronMatch.
            yield return new IronCustomChoiceActions(this.Match,
                new SimultaneousSupplyAndReconcile(this.Match, false),
                new NoopAction(this.Match)).WithContext(((IronMatch)this.Match).GetValyrianSwordPlayer());
        }
        public override CostAction Cost(Match match, Context context)
        {
            // Using this ability costs nothing.
            return new NoCostAction(match);
        }
    }
}
