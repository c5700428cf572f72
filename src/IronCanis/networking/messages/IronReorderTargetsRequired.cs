/*
 * Describes a request to reorder targets: a selection message carrying a target type, nested lists
 * of target entity IDs and a parameter dictionary exposed through ISelectionParams.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.json;
using Canis.utils.ids;
using Utils;
using Networking.selection.messages;
using JsonFx.Json;

namespace IronCanis.networking.messages {
    [DwdJsonMessage(isBroadcast: false)]
    public class ReorderTargetsRequired : SelectionMessage, ISelectionParams {
        [JsonName("targetType")]                                public string TargetType;
        [JsonName("targetList")]                                public List<List<EntityID>> targetList = new List<List<EntityID>>();

        [JsonName("selectionParams")]
        public Dictionary<string, object> SelectionParams;
        /// <summary>
        /// Returns the SelectionParams field itself, so reads through either name see the same
        /// dictionary.
        /// </summary>
        public Dictionary<string, object> Params => SelectionParams;

        public override string ToString() {
            return string.Format("[ReorderTargetsRequired] Counter {0}, Kind {1}, TargetList {2}",
                                 Counter,
                                 TargetType,
                                 StringUtil.JoinString(targetList.SelectMany(x => x), ", "));
        }
    }

}
