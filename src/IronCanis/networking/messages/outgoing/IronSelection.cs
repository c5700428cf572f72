/*
 * Declares two outgoing selection messages that expose their counter through ISelectionCounter:
 * MoveSelection carries a MoveChoice with its counter and game ID, and IronSelectionFinished
 * carries only a counter.
 */
using Canis.json;
using Canis.messages;
using Canis.utils.ids;
using Networking.selection.messages.outgoing;
using JsonFx.Json;

namespace IronCanis.networking.messages.outgoing {
    [DwdJsonMessage(isBroadcast: false)]
    public class MoveSelection : GameMessage, ISelectionCounter {
        [JsonName("selection")] public MoveChoice Selection;
        [JsonName("counter")] public int Counter;

        public int GetCounter() { return this.Counter; }

        /// <summary>
        /// Leaves every field unset, while the other constructor fills GameID, Selection and
        /// Counter.
        /// </summary>
        public MoveSelection() {
        }

        public MoveSelection(GameID gameID, MoveChoice selection, int counter) {
            base.GameID = gameID;
            this.Selection = selection;
            this.Counter = counter;
        }

        public override string ToString() {
            return $"[MoveSelection], Counter {this.Counter}, Selection {this.Selection}";
        }
    }

    [DwdJsonMessage(isBroadcast: false)]
    public class IronSelectionFinished : GameMessage, ISelectionCounter {
        /// <summary>
        /// Unlike MoveSelection.Counter, this field has no JsonName attribute.
        /// </summary>
        public int Counter;
        public int GetCounter() { return this.Counter; }

        public IronSelectionFinished(int counter) {
            this.Counter = counter;
        }
    }
}
