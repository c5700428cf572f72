/*
 * Has the player's vassal commander choose one of the player's combat cards, filtered by
 * archetype, and stores it through SetCombatCard for the given variety. The selecting player is
 * announced as selecting only if they are not already. SelectionFinished is yielded for them
 * whether or not any card was offered.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.match.actions
{
    public class ChooseHouseCard : Action
    {
        private readonly IronPlayer player;
        private readonly ArchetypeID archFilter; //filter combat cards by arch
        private readonly CombatCardVariety variety;

        public ChooseHouseCard(IronPlayer player, ArchetypeID archFilter, CombatCardVariety variety, Match m) : base(
            m)
        {
            this.player = player;
            this.archFilter = archFilter;
            this.variety = variety;
        }

        public override IEnumerable<Action> execute()
        {
            var choices = player.GetCombatCards(archFilter);
            // The cards come from player, but the picker's context and the selection bookkeeping
            // use the commander returned here.
            var selectingPlayer = player.GetVassalCommander();
            // If IsSelecting already holds non-empty text, no new MakesSelection is yielded.
            if (selectingPlayer.GetAttribute<LocalizableText>(IronAttributes.IsSelecting).Value
                    == LocalizableText.Empty)
            {
                yield return SelectionUpdater.MakesSelection(selectingPlayer, "IronCanis.match.actions.CombatResolution.OpponentCardChoice",
                    Match);
            }

            // With no matching cards, no picker is shown and the action goes straight to finishing
            // the selection.
            if (choices.Any())
            {
                var t = (TargetPicker<EntityIDTargetResponses>) new SelectTargetsFrom(choices, Match, false, true, true).WithKind("CombatCardAssignments")
                    .WithPrompt("IronCanis.match.actions.CombatResolution.CardChoice").WithContext(selectingPlayer);
                var choose = ActionDecorators.Targeting(new SetCombatCard(Match, variety), t);

                foreach (var a in choose as IEnumerable<Action>)
                {
                    yield return a;
                }
            }
            yield return SelectionUpdater.SelectionFinished(selectingPlayer, Match);
        }
    }
}
