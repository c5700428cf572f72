/*
 * Kills a unit as a sequence of yielded actions. It may first pan the view to the unit's node,
 * then report the kill to the tutorial and campaign event emitter when a source player is given,
 * and last discards the piece.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.messages.effect;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace lib.IronCanis.match.actions
{
    /// <summary>
    /// Kills the targeted unit: source is the player who caused it.
    /// </summary>
    public class CombatDiscardPiece : Action
    {
        private readonly IronPlayer source;
        private readonly bool panToLocation;

        public CombatDiscardPiece(IronPlayer source, Match match, bool panToLocation = true) : base(match)
        {
            this.source = source;
            this.panToLocation = panToLocation;
        }

        public override IEnumerable<Action> execute()
        {
            // The target comes from the action's context when it runs. The piece's Parent is its
            // node, whose Index attribute locates it, or IronNodeIndex.None if the node has none.
            var piece = context.Target;
            if (panToLocation)
            {
                var location = piece.Parent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
                yield return ActionDecorators.Send(new EffectPlayed {EffectMessage = new PanToLocationEffect {Node = location}}, Match, true, false);
            }
            if (source != null)
            {
                yield return TutorialCampaignEventEmitter.CombatUnitDestroyed((IronMatch)Match, source, piece);
            }
            yield return new DiscardPiece(Match).Targeting(piece);
        }
    }
}
