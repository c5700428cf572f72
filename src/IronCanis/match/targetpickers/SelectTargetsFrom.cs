/*
 * Asks a client to choose targets from a map of entity IDs to their target information, naming the
 * context source as the selecting entity. The selection counter is assigned on the first send and
 * then kept, unlike the move and reorder pickers. ParseResponse yields the selection from a
 * SelectionWithTargets reply, or nothing for other replies or a null selection.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.json.events;
using Canis.utils.ids;
using Canis.utils.localization;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.match.targetpickers {
    public class SelectTargetsFrom : TargetPicker<EntityIDTargetResponses> {
        private readonly Dictionary<EntityID, TargetInformation[]> fromTargets;
        private readonly bool forced;
        private readonly bool ignoreFirst;

        /// <summary>
        /// By default the selection is forced and ignoreFirst is off; waitForResponse is forwarded
        /// to the base.
        /// </summary>
        public SelectTargetsFrom(Dictionary<EntityID, TargetInformation[]> fromTargets, Match m, bool waitForResponse, bool forced = true, bool ignoreFirst = false) : base(m, waitForResponse) {
            this.fromTargets = fromTargets;
            this.forced = forced;
            this.ignoreFirst = ignoreFirst;
        }

        public override IEnumerable<EntityIDTargetResponses> ParseResponse(object response)
        {
            if (response is SelectionWithTargets selection && selection.selection != null)
            {
                yield return selection.selection;
            }
        }

        public override IEnumerable<Action> pickTargets() {
            // Reuses an existing counter, so calling pickTargets again sends the same counter
            // rather than a new one.
            if (!selectionCounter.HasValue) {
                selectionCounter = Match.GetNextSelectionCounter();
            }

            // context.Source supplies the SourceID, so context must have a source before this
            // runs.
            yield return ActionDecorators.SendTo(new SelectionWithTargetsRequired() {
                TargetMap = fromTargets,
                SourceID = context.Source.EntityID,
                TargetType = Kind,
                Prompt = Prompt,
                Forced = forced,
                SelectionParams = new(),
                Counter = selectionCounter.Value,
                IgnoreFirst = ignoreFirst
            }, context, Match, waitForResponse);
        }
    }
}
