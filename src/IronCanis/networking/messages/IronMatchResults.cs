/*
 * Defines the match-end results message: MatchResults holds a list of PlayerResults, each giving a
 * player's castle, land, supply and Iron Throne counts, house, account and whether they won.
 */
using System.Collections.Generic;
using Canis.json;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.data;
using JsonFx.Json;

namespace IronCanis.networking.messages {
    [DwdJsonMessage(isBroadcast: false)]
    public class MatchResults : GameMessage {
        [JsonName("players")] public List<PlayerResults> players;

        public override string ToString() {
            return string.Format("[MatchResults] MatchResults: {0}", players);
        }
    }

    [System.Serializable]
    public class PlayerResults {
        [JsonName("castles")] public int castles;
        [JsonName("totalLand")] public int totalLand;
        [JsonName("supply")] public int supply;
        [JsonName("ironThroneIndex")] public int ironThroneIndex;
        [JsonName("house")] public FamilyHouses house;
        [JsonName("accountID")] public AccountID accountID;
        [JsonName("didWin")] public bool didWin;

        /// <summary>
        /// Prints the account ID first and then the other fields in declaration order, e.g.
        /// PlayerResults(id, 3, 7, 4, 1, house, True), with the bool formatted as True or False.
        /// </summary>
        public override string ToString() {
            return string.Format("PlayerResults({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                                 accountID, castles, totalLand, supply, ironThroneIndex, house, didWin);
        }
    }
}
