/*
 * Entity list target information extended with a per-entity map of combat hint type and strength,
 * serialized under the "combatMap", "hintType" and "strength" JSON names.
 */
using System;
using System.Collections.Generic;
using Canis.utils.ids;
using Networking.selection.targetinformation;
using JsonFx.Json;

namespace IronCanis.match.targetInformation {
    public class IronCombatTargetInformation : EntityListTargetInformation  {
        [JsonName("combatMap")]
        public Dictionary<EntityID, VisualCombatInfo> combatMap;
    }
    [Serializable]
    public class VisualCombatInfo {
        [JsonName("hintType")]
        public string hintType;
        [JsonName("strength")]
        public int strength;
    }
}
