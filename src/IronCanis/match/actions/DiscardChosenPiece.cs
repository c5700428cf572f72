/*
 * Discards every piece named in an entity-list selection response. Before each discard, the camera
 * pans to the node index of the area holding the piece. In kill mode a piece goes through
 * CombatDiscardPiece with the optional source player. Otherwise it goes through the plain
 * DiscardPiece, which returns it to its pool.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.events;
using Canis.json.events;
using Canis.messages.effect;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using lib.IronCanis.match.actions;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;

namespace IronCanis.match.actions
{
    public class DiscardChosenPiece : Action
    {
        /// <summary>
        /// Selects CombatDiscardPiece over DiscardPiece for every piece in this action.
        /// </summary>
        private bool killDiscard;
        private IronPlayer source;

        public DiscardChosenPiece(Match match, bool kill = false, IronPlayer source = null) : base(match)
        {
            killDiscard = kill;
            this.source = source;
        }

        public override IEnumerable<Action> execute()
        {
            var chosenEntityID = context.GetTarget<EntityIDTargetResponses>();
            if (chosenEntityID.entityID != null)
            {
                var entityListTargetResponse = (EntityListTargetResponse) chosenEntityID.targetResponses.First();
                // Unlike DiscardChosenCard, all chosen IDs are processed, one pan and one discard
                // each, in list order.
                foreach (var entityID in entityListTargetResponse.EntityList)
                {
                    // IDs that no longer resolve to an entity are skipped without a pan.
                    if (Match.Entities.TryGetValue(entityID, out var pieceToDiscard))
                    {
                        // The pan target is the piece's parent area, and it falls back to
                        // IronNodeIndex.None when that area has no Index.
                        var location = pieceToDiscard.Parent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
                        yield return new EffectPlayed {EffectMessage = new PanToLocationEffect {Node = location}}.Send(Match, true, false);
                        if (killDiscard)
                        {
                            yield return new CombatDiscardPiece(source, Match, false).Targeting(pieceToDiscard);
                        }
                        else
                        {
                            yield return new DiscardPiece(Match).Targeting(pieceToDiscard);
                        }
                    }
                }
            }
        }
    }
}
