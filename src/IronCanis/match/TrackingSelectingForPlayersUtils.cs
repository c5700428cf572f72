/*
 * Extension methods that track, per player ID, which selection sources the match is currently
 * selecting for, kept in the match's selectingForAsmodeePlayers dictionary. A player counts as
 * being selected for only while their set is non-empty. Clearing empties sets but leaves their
 * dictionary entries, so a later add reuses the existing set. Add reports whether the source was
 * new for that player, and the debug string shows only players whose set is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utils;

namespace IronCanis.match {
    public static class TrackingSelectingForPlayersUtils {
        public static bool IsSelectingForPlayer(this AsmodeeMatch asmodeeMatch, int playerID) {
            return asmodeeMatch.selectingForAsmodeePlayers.TryGetValue(playerID, out var set) && set.Any();
        }

        public static bool AddSelectingForPlayer(this AsmodeeMatch asmodeeMatch, int playerID,AsmodeeMatch.SelectionSource source) {
            if (asmodeeMatch.selectingForAsmodeePlayers.TryGetValue(playerID, out  HashSet<AsmodeeMatch.SelectionSource> set)) {
                // HashSet.Add returns false when this source is already recorded, so adding a
                // duplicate reports false and changes nothing.
                var didAdd = set.Add(source);
                asmodeeMatch.selectingForAsmodeePlayers[playerID] = set;
                return didAdd;
            } else {
                asmodeeMatch.selectingForAsmodeePlayers[playerID] = new HashSet<AsmodeeMatch.SelectionSource>() {source};
                return true; //Wasn't performing a selection before
            }
        }


        public static void ClearSelectingForPlayers(this AsmodeeMatch asmodeeMatch) {
            foreach (var (_, set) in asmodeeMatch.selectingForAsmodeePlayers) {
                set.Clear();
            }
        }
        /// <returns>True if there was a set that was cleared</returns>
        public static bool ClearSelectingForPlayer(this AsmodeeMatch asmodeeMatch, int playerID) {
            // False both when the player has no entry and when the entry is already empty.
            var didRemove = asmodeeMatch.selectingForAsmodeePlayers.TryGetValue(playerID, out var set) && set.Any();
            if (didRemove) {
                set.Clear();
            }
            return didRemove;
        }
        public static string SelectingForPlayersDebugString(this AsmodeeMatch asmodeeMatch) {
            var sb = new StringBuilder("SelectionForPlayers(");
            var list = new List<string>();
            foreach (var (playerID, set) in asmodeeMatch.selectingForAsmodeePlayers) {
                // Each player with a non-empty set adds one "id: sources" entry, and the entries
                // are joined with ";".
                if (set.Count > 0) list.Add($"{playerID}: {set.JoinString(", ")}");
            }
            sb.Append(list.JoinString(";"));
            sb.Append(")");
            return sb.ToString();
        }
    }
}
