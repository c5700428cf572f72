/*
 * Describes a request for a move selection: alongside the counter from SelectionMessage it carries
 * a target type, MoveKey entries pairing entity IDs with target information, a LocalizableText
 * named IsInvalidLoc, and selection parameters exposed through ISelectionParams.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.json;
using Canis.utils.ids;
using Utils;
using Networking.selection.messages;
using Networking.selection.targetinformation;
using Canis.utils.localization;
using JsonFx.Json;

namespace IronCanis.networking.messages {
    [DwdJsonMessage(isBroadcast: false)]
    public class MoveSelectionRequired : SelectionMessage, ISelectionParams {
        [JsonName("targetType")] public string TargetType;
        /// <summary>
        /// Starts as an empty list, so ToString can enumerate it even when nothing assigns the
        /// field.
        /// </summary>
        [JsonName("targetMap")] public List<outgoing.MoveKey> TargetMap = new List<outgoing.MoveKey>();

        [JsonName("IsInvalidLoc")] public LocalizableText IsInvalidLoc;

        [JsonName("selectionParams")]
        public Dictionary<string, object> SelectionParams;
        public Dictionary<string, object> Params => SelectionParams;

        public override string ToString() {
            return string.Format("[MoveSelectionRequired] Counter {0}, Kind {1}, TargetList {2}",
                                 Counter,
                                 TargetType,
                                 StringUtil.JoinString(TargetMap.Select(x => x), ", "));
        }
    }
}
