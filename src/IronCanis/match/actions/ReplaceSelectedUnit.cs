/*
 * Adapts ReplaceUnit to a piece the player picked: execute takes the targeted entity from the
 * context and yields a ReplaceUnit for the target's owner at the target's parent location.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using Canis;
    using Canis.actions;
    using Canis.entities;
    using data;
    using match.entities;
    
    /// <summary>
    /// Action Wrapper for @see{ReplaceUnit} where the targeted entity is selected by the player.
    /// </summary>
    public class ReplaceSelectedUnit : Action {
        private IronTypes replace;
        private IronTypes replaceWith;
        private IronPlayer player;
        
        public ReplaceSelectedUnit(IronTypes replace, IronTypes replaceWith, IronPlayer player, Match match) 
                : base(match) {
            this.replace = replace;
            this.replaceWith = replaceWith;
            this.player = player;
        }
        
        public override IEnumerable<Action> execute() {
            Entity target = context.Target;
            // ReplaceUnit searches the parent area for the first piece of the given type and the
            // owner's house. It can therefore swap a different piece of the same type than the one
            // targeted.
            yield return new ReplaceUnit(this.replace, this.replaceWith, (IronPlayer)target.OwningPlayer, target.Parent, this.Match);
        }
    }
}
