/*
 * Offers the player returned by GetIronThronePlayer a three-way choice: run
 * SimultaneousSupplyAndReconcile, run TurnOrderMusterAll, or do nothing. GetInternalActions builds
 * that choice and yields it once, wrapped in a SelectionAction for the throne player. Cost adds
 * nothing to pay.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.messages;
using Canis.utils.localization;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace IronCanis.abilities.WesterosAbilities
{
    public class AThroneOfBladesAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Declared with new, so it hides the base class's AbilityID. Each ability class holds its
        /// own instance, and the GetAbilityID override returns this one even when called through
        /// the base type.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "AThroneOfBladesAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return AThroneOfBladesAbility.AbilityID;
        }

        public AThroneOfBladesAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public AThroneOfBladesAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronPlayer targetPlayer = ((IronMatch)this.Match).GetIronThronePlayer();
            // The three actions are given in the same order as the three localized labels below:
            // resupply, muster, pass. Changing one list means changing the other to match.
            var choices = new IronCustomChoiceActions(this.Match,
                    new SimultaneousSupplyAndReconcile(this.Match, true),
                    new TurnOrderMusterAll(this.Match, false),
                    new NoopAction(this.Match))
                .Targeting(new SelectedCustomChoice(this.Match,
                        new LocalizableText("athroneofblades.resupply"),
                        new LocalizableText("athroneofblades.muster"),
                        new LocalizableText("athorneofblades.pass"))
                    .WithPrompt("IronCanis.match.actions.AThroneOfBladesAbility.Choice"))
                .WithContext(targetPlayer);
            // The throne player is both the SelectionAction's player and the choice's context. The
            // key passed here is the Opponent variant, separate from the prompt set by WithPrompt
            // above.
            yield return new SelectionAction(targetPlayer, choices, "IronCanis.match.actions.OpponentAThroneOfBladesAbility.Choice", this.Match);
        }
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
