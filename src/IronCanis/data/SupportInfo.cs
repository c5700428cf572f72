/*
 * Records how much support one player gives to one location as a JSON-serializable object.
 * Extension methods reduce a list of these records to a total amount or to the list of supporting
 * players.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using JsonFx.Json;

namespace IronCanis.data {
    [System.Serializable]
    public class SupportInfo {
        [JsonName("location")]
        public EntityID location;
        [JsonName("supportAmt")]
        public int supportAmt;
        [JsonName("player")]
        public AccountID player;

        /// <summary>
        /// The empty constructor lets a serializer create the object first and then set each field
        /// from its JSON name.
        /// </summary>
        public SupportInfo() {
            
        }
        
        public SupportInfo(EntityID location, int supportAmt, AccountID player) {
            this.location = location;
            this.supportAmt = supportAmt;
            this.player = player;
        }
    }

    public static class SupportInfoExtensions {

        /// <summary>
        /// Sums supportAmt over every record: an empty list gives 0, and amounts 2 and 3 give 5.
        /// </summary>
        public static int TotalSupportAmount(this List<SupportInfo> supportInfo) {
            int totalSupport = 0;
            foreach (SupportInfo info in supportInfo) {
                totalSupport += info.supportAmt;
            }

            return totalSupport;
        }

        /// <summary>
        /// Adds one AccountID per record, in list order, and keeps duplicates, so a player with two
        /// records appears twice.
        /// </summary>
        public static List<AccountID> SupportPlayers(this List<SupportInfo> supportInfo) {
            List<AccountID> accounts = new List<AccountID>();
            foreach (SupportInfo info in supportInfo) {
                accounts.Add(info.player);
            }

            return accounts;
        }
    }
}
