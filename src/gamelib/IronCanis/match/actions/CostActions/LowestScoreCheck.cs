/*
 * Passes only when a house's score is strictly below the score of every other player, found by
 * scanning the turn-ordered players in CanBePaid. Execute yields no actions.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class LowestScoreCheck : CostAction
    {
        private FamilyHouses house;

        public LowestScoreCheck(FamilyHouses house, Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Canis.context.Context context)
        {
            var match = (IronMatch)Match;
            var player = match.GetPlayerFromHouse(house);
            // A missing Score attribute counts as 0, both for this player and for each opponent.
            var score = player.GetAttributeValue(IronAttributes.Score, 0);
            foreach (var otherPlayer in match.TurnOrderedPlayers)
            {
                var otherScore = otherPlayer.GetAttributeValue(IronAttributes.Score, 0);
                // A tie fails the check: scores of 3 against 3 return false, while 2 against
                // opponents with 3 and 5 returns true.
                if (otherPlayer != player && otherScore <= score) return false;
            }

            return true;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
