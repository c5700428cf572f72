namespace IronCanis.match.actions {
    using System;
    using System.Collections.Generic;
    using Canis;
    using Canis.actions;
    using Canis.attributes;
    using Canis.entities;
    using data.attributes;
    using match.entities;
    using Action = Canis.actions.Action;
    
    /// <summary>
    /// Remove a given number of power tokens from the target player.
    /// </summary>
    public class RemovePowerToken : Action {
        int amt;
        
        public RemovePowerToken(Match m, int amt = 1) 
                : base(m) {
            this.amt = amt;
        }

        public override IEnumerable<Action> execute() {
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;
            IronPlayer player = (IronPlayer)context.Target;
            // The count is capped at the pool size. For example, amt 3 with 2 tokens moves 2, and
            // zero or a negative amt moves none.
            int currentCount = Math.Min(this.amt, player.PowerPool.Children.Count);
            // Each pass takes Children[0] of the pool, not index i.
            for (int i = 0; i < currentCount; ++i) {
                // Move a power marker back to the Power TOken Pool.
                yield return this.Targeting(new Move(ip.PowerTokenPool, this.Match), player.PowerPool.Children[0]);
            }
        }
    }
}
