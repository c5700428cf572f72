/*
 * Moves up to a given number of the target player's house power tokens from the shared power pool
 * into that player's power pool. The action's target must be an IronPlayer.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
    public class GainPowerToken : Action
    {
        private int amt;

        public GainPowerToken(Match m, int amt = 1) : base(m)
        {
            this.amt = amt;
        }

        public override IEnumerable<Action> execute()
        {
            var playmat = (IronPlaymat) Match.Playmat;
            var player = (IronPlayer) context.Target;
            var house = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            // Only tokens whose House matches the player's house count. The list is materialized
            // so that it can be indexed while tokens are moved.
            var powers = playmat.PowerTokenPool.Children.Where(child =>
                child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == house).ToList();
            // Gaining never exceeds what is left. With amt 3 and one matching token in the pool,
            // one token moves, and with none, nothing happens.
            var currentCount = System.Math.Min(amt, powers.Count);
            for (var i = 0; i < currentCount; i++)
            {
                yield return new Move(player.PowerPool, Match, -1).Targeting(powers[i]);
            }
        }
    }
}
