/*
 * Asks a client to reorder groups of entity IDs: pickTargets sends a ReorderTargetsRequired with
 * the nested ID lists. ParseResponse reads the answer as a SelectionWithTargets, producing its
 * selection or nothing.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.json.events;
using Canis.utils.ids;
using IronCanis.networking.messages;
using Networking.selection.messages.outgoing;

namespace IronCanis.match.targetpickers {
    public class ReorderPicker : TargetPicker<EntityIDTargetResponses> {
        private readonly List<List<EntityID>> fromTargets;

        /// <summary>
        /// Passes false as the base's second argument, as MovePicker does.
        /// </summary>
        public ReorderPicker(List<List<EntityID>> fromTargets, Match m) : base(m, false) {
            this.fromTargets = fromTargets;
        }

        public override IEnumerable<EntityIDTargetResponses> ParseResponse(object response)
        {
            if (response is SelectionWithTargets selection && selection.selection != null)
            {
                yield return selection.selection;
            }
        }

        public override IEnumerable<Action> pickTargets() {
            // Takes a new counter each time targets are picked, so every send carries a distinct
            // counter.
            selectionCounter = Match.GetNextSelectionCounter();
            yield return ActionDecorators.SendTo(new ReorderTargetsRequired() {
                targetList = fromTargets,
                TargetType = Kind,
                Prompt = Prompt,
                SelectionParams = new(),
                Counter = selectionCounter.Value
            }, context, Match, waitForResponse);
        }
    }
}
