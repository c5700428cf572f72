/*
 * Takes power from a player at a raided area, wrapped in a client sequence. execute starts a
 * "RaidPowerSequence" tagged with the area's entity ID. It then either runs RemovePowerToken on
 * the player or moves the first token of the player's power pool onto the area, and finally stops
 * the sequence.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using Canis.entities;
    using Canis.utils.ids;
    using data;
    using data.attributes;
    using gamelib.IronCanis.entities;
    using match.entities;
    
    /// <summary>
    /// Action to remove a player's power from a location.
    /// </summary>
    public class RaidPower : Action {
        private readonly IronPlayer player;
        private readonly Entity areaEntity;
        private readonly bool removeToken;
        
        public RaidPower(Canis.Match m, IronPlayer player, Entity areaEntity, bool removeToken) 
                : base(m) {
            this.player = player;
            this.areaEntity = areaEntity;
            this.removeToken = removeToken;
        }
        
        public override IEnumerable<Action> execute() {
            // The Start and Stop pair brackets the token change, so the client presents it as one
            // sequence tied to this area.
            SequenceHelper losePower = new SequenceHelper("RaidPowerSequence", this.Match);
            losePower.Has<EntityID>(IronAttributes.EntityIDAttribute, this.areaEntity.EntityID);
            yield return losePower.Start();

            // In the false branch, Children[0] requires the player's power pool to hold at least
            // one token.
            if (this.removeToken) {
                // Remove power tokens from the player.
                yield return this.Targeting(new RemovePowerToken(this.Match), this.player);
            } else {
                // Move a power token from the player's pool to the region.
                yield return this.Targeting(new Move(this.areaEntity, this.Match, -1), 
                                            this.player.PowerPool.Children[0]);
            }
            
            yield return losePower.Stop();
        }
    }
}
