/*
 * Defines the data of a move selection: MoveChoice names one destination and the units to send
 * there, and MoveKey pairs a set of entity IDs with target information.
 */
using System.Collections.Generic;
using Canis.json;
using Canis.utils.ids;
using Networking.selection.targetinformation;

using Canis.messages;
using JsonFx.Json;

namespace IronCanis.networking.messages.outgoing {
    public class MoveChoice {
        [JsonName("destination")] public EntityID destination;
        [JsonName("unitsToMove")] public List<EntityID> unitsToMove;

        public override string ToString() {
            // Units are joined with ", " inside brackets, e.g. unitsToMove: [a, b].
            return $"[MoveChoice] destination: {destination}, unitsToMove: [{Utils.StringUtil.JoinString(unitsToMove, ", ")}]";
        }
    }
    [System.Serializable]
    public class MoveKey {
        [JsonName("entityIds")] public EntityID[] entityIds;
        [JsonName("targetInfo")] public TargetInformation targetInfo;
    }

}
