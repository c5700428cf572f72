/*
 * Offers the player returned by GetRavenPlayer a three-way choice: run BidOnTracks, run
 * GainPowerForAll, or do nothing. GetInternalActions builds that choice and yields it once, inside
 * a SelectionAction for that player, and Cost asks for nothing. The structure matches the Iron
 * Throne card, with the raven player as chooser and different actions.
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
    public class DarkWingsDarkWordsAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new. GetAbilityID returns this class's own instance
        /// through the virtual call.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "DarkWingsDarkWordsAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return DarkWingsDarkWordsAbility.AbilityID;
        }

        public DarkWingsDarkWordsAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public DarkWingsDarkWordsAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronPlayer targetPlayer = ((IronMatch)this.Match).GetRavenPlayer();
            // The actions line up in order with the labels bid, gainpower and pass.
            // GainPowerForAll gets false here, while the Game of Thrones card passes true.
            var choices = new IronCustomChoiceActions(this.Match,
                    new BidOnTracks(this.Match),
                    new GainPowerForAll(this.Match, false),
                    new NoopAction(this.Match))
                .Targeting(new SelectedCustomChoice(this.Match,
                        new LocalizableText("darkwingsdarkwords.bid"),
                        new LocalizableText("darkwingsdarkwords.gainpower"),
                        new LocalizableText("darkwingsdarkwords.pass"))
                    .WithPrompt("IronCanis.match.actions.DarkWingsDarkWordsAbility.Choice"))
                .WithContext(targetPlayer);
            // The second key is the Opponent variant of the prompt, kept apart from the one set by
            // WithPrompt.
            yield return new SelectionAction(targetPlayer, choices, "IronCanis.match.actions.OpponentDarkWingsDarkWordsAbility.Choice", this.Match);
        }
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
