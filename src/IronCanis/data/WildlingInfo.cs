/*
 * Pairs a wildling card's entity ID with an integer score for each player account.
 */
namespace IronCanis.data
{
    using Canis.utils.ids;
    using System.Collections.Generic;

    public class WildlingInfo
    {
        public EntityID wildlingCard { get; set; }
        public Dictionary<AccountID, int > playerScores { get; set; }
    }
}
