/*
 * Asks a client to choose a move: pickTargets sends a MoveSelectionRequired built from the move
 * keys, the invalid-location text and the picker's kind and prompt. ParseResponse turns a
 * MoveSelection reply into its single MoveChoice.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.json.events;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;

namespace IronCanis.match.targetpickers {
    public class MovePicker : TargetPicker<MoveChoice> {
        private readonly List<MoveKey> fromTargets;
        private readonly LocalizableText invalidText;

        /// <summary>
        /// Passes false as the base's second argument, the slot SelectTargetsFrom fills with its
        /// waitForResponse parameter.
        /// </summary>
        public MovePicker(List<MoveKey> fromTargets, LocalizableText invalidText, Match m) : base(m, false) {
            this.fromTargets = fromTargets;
            this.invalidText = invalidText;
        }

        public override IEnumerable<MoveChoice> ParseResponse(object response)
        {
            // Any other reply type, or one with a null selection, yields an empty sequence.
            if (response is MoveSelection selection && selection.Selection != null)
            {
                yield return selection.Selection;
            }
        }

        public override IEnumerable<Action> pickTargets() {
            // A new counter is taken on every call and sent with the message.
            selectionCounter = Match.GetNextSelectionCounter();
            yield return ActionDecorators.SendTo(new MoveSelectionRequired() {
                TargetMap = fromTargets,
                IsInvalidLoc = invalidText,
                TargetType = Kind,
                Prompt = Prompt,
                SelectionParams = new(),
                Counter = selectionCounter.Value
            }, context, Match, waitForResponse);
        }
    }
}
