/*
 * Offers the owning player a two-option custom choice. One option applies FlipBoolAttr with false
 * to the host card's DiscardAfterPlay attribute until "CombatDone". The other option does nothing.
 * The options in CustomChoiceActions are paired by position with the two localized labels of
 * SelectedCustomChoice. The choice is wrapped in a SelectionAction and always yielded, with no
 * condition.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages;
using Canis.utils;
using Canis.utils.ids;
using Canis.utils.localization;
using Canis.context.targetpickers;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_ReekAbility2 : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = nameof(ADWD_ReekAbility2);

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_ReekAbility2(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        { }

        public ADWD_ReekAbility2(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        { }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The choice is shown to the owning player, so the owner must be an IronPlayer.
            IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;
            // The first action pairs with the "Reek.ReturnToHand" label and NoopAction pairs with
            // "Reek.SkipReturn". Reordering one array without the other would swap what each label
            // does.
            Action reekChoice = new CustomChoiceActions(
                Match,
                new Action[]
                {
                    new FlipBoolAttr(IronAttributes.DiscardAfterPlay, false, Match).Targeting(Parent.Parent).Until(new Event("CombatDone")),
                    new NoopAction(Match)
                }
            ).Targeting(new SelectedCustomChoice(Match, new LocalizableText[] { new LocalizableText("Reek.ReturnToHand"), new LocalizableText("Reek.SkipReturn") })
                .WithPrompt($"IronCanis.match.actions.ADWD_ReekAbility2")
                .WithKind("CustomChoicePick")
            ).WithContext(player);

                // This yield is reached every time, so the player is always asked, and a separate
                // localization key is given for the opponent.
                yield return new SelectionAction(player, reekChoice, loc: "IronCanis.match.actions.OpponentADWD_ReekAbility2", Match);
        }

        /// <summary>
        /// The AI gets no ability-specific scoring and uses the base evaluation.
        /// </summary>
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
