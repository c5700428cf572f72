/*
 * Treats an entity as a player when its name contains "Player", with case-sensitive matching.
 */
using Canis.messages;
using System;
using System.Linq;

namespace IronCanis.match.entities {
    public static class EntityUtil {
        public static bool IsPlayer(this SerializedEntity entity) {
            return entity.EntityName.Contains("Player");
        }
    }
}
