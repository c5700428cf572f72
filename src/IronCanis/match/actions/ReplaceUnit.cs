/*
 * Swaps one piece of a given type in an area for a piece of another type taken from the player's
 * reserve pool. execute finds the first child of the node that matches both the type and the
 * player's house, then picks the pool that matches replaceWith. Only when both the piece and a
 * pooled replacement exist does it discard the old piece and move the new one into the node.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using Canis;
    using Canis.actions;
    using Canis.attributes;
    using Canis.entities;
    using data;
    using gamelib.IronCanis.entities;
    using match.entities;
    
    /// <summary>
    /// An action to replace the first piece in the selected Area of a given type with upgraded versions.
    /// </summary>
    public class ReplaceUnit : Action {
        private readonly IronTypes replace;
        private readonly IronTypes replaceWith;
        private readonly IronPlayer player;
        private readonly Entity node;
        
        public ReplaceUnit(IronTypes replace, IronTypes replaceWith, IronPlayer player, Entity node, Match match) 
                : base(match) {
            this.replace = replace;
            this.replaceWith = replaceWith;
            this.player = player;
            this.node = node;
        }
        
        public override IEnumerable<Action> execute() {
            // Find returns the first match in child order. When nothing matches it returns null,
            // and the action ends with no effect.
            Entity selectedPiece = this.node.Children.Find(child => { bool a = child.IronType() == replace; bool b = child.House() == player.House(); return a && b; });

            if (selectedPiece != null) {
                Entity replacementPiece = null;
                // Only SiegeEngine, Knight and Footman have pools here. Any other replaceWith
                // leaves replacementPiece null, so nothing changes.
                switch (this.replaceWith) {
                    case IronTypes.SiegeEngine:
                        if (player.SiegeEnginePool.Children.Count > 0) {
                            replacementPiece = player.SiegeEnginePool.Children[0];
                        }
                        break;
                    case IronTypes.Knight:
                        if (player.KnightPool.Children.Count > 0) {
                            replacementPiece = player.KnightPool.Children[0];
                        }
                        break;
                    case IronTypes.Footman:
                        if (player.FootmanPool.Children.Count > 0) {
                            replacementPiece = player.FootmanPool.Children[0];
                        }
                        break;
                }
                
                // The discard waits until a replacement is confirmed, so an empty pool leaves the
                // original piece in place. For example, replacing a Footman with a Knight while
                // KnightPool is empty does nothing.
                if (replacementPiece != null) {
                    yield return this.Targeting(new DiscardPiece(this.Match), selectedPiece);
                    yield return this.Targeting(new Move(node, this.Match), replacementPiece);
                }
            }
        }
    }
}
