/*
 * Discards the order token found at the targeted piece's location. It pans the camera to the area
 * first and waits two seconds for animations. The discard runs inside an "OrderWaived" sequence,
 * the same name ConsolidateOrder uses when an order yields nothing.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.json.events;
using Canis.messages.effect;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace IronCanis.match.actions
{
    public class DiscardOrderAtChosenPiece : Action
    {
        public DiscardOrderAtChosenPiece(Match match) : base(match)
        {
        }

        public override IEnumerable<Action> execute()
        {
            var playmat = (IronPlaymat) Match.Playmat;
            // The order is looked up from the context target through the playmat rather than taken
            // as the target itself.
            var pieceToDiscard = playmat.GetOrder(context.Target);
            var location = IronNodeIndex.None;
            // For an order on a port, the pan uses the Index of the area that holds the port
            // instead of the port's own.
            if (pieceToDiscard.Parent.GetAttributeValue(IronAttributes.IronType, IronTypes.None) ==
                IronTypes.Port)
            {
                location = pieceToDiscard.Parent.Parent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
            }
            else
            {
                location = pieceToDiscard.Parent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
            }

            yield return new EffectPlayed {EffectMessage = new PanToLocationEffect {Node = location}}.Send(Match, true, false);
            yield return AddTimeForAnimations.FromSeconds(2, Match);

            var sh = new SequenceHelper("OrderWaived", Match);
            yield return sh.Start();
            // DiscardPiece sends the order token back to its owner's order pool.
            yield return new DiscardPiece(Match).Targeting(pieceToDiscard);
            yield return sh.Stop();
        }
    }
}
