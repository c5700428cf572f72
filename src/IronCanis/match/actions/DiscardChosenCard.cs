/*
 * Moves a chosen card to the discard pile of the player who owns it. It reads an entity-list
 * selection response from the action's context and acts on the first entity only. When a source
 * entity is given, the discard sequence also carries the source's ArchID and a localized
 * description. That description names the source card, the player and the discarded card. Nothing
 * happens if no entity ID came back, the list is empty, the ID is unknown or the card has no
 * owning player.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Networking.selection.targetresponse;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.match.actions
{
    public class DiscardChosenCard : Action
    {
        private Entity source;

        public DiscardChosenCard(Match m, Entity source = null) : base(m)
        {
            this.source = source;
        }

        public override IEnumerable<Action> execute()
        {
            // This action expects to be targeted with a selection response, as DestroyUnits does
            // for DiscardChosenPiece.
            var response = context.GetTarget<EntityIDTargetResponses>();
            if (response.entityID != null)
            {
                // Only the first target response is read, and it is assumed to be an entity list.
                var entityListTargetResponse = (EntityListTargetResponse) response.targetResponses.First();

                // Only the first chosen entity is discarded, and any further IDs in the list are
                // ignored.
                if (entityListTargetResponse.EntityList.Any() &&
                    Match.Entities.TryGetValue(
                        entityListTargetResponse.EntityList.First(),
                        out var pieceToDiscard))
                {
                    // The owner of the card, not the chooser, determines which discard pile
                    // receives it.
                    var player = (IronPlayer) pieceToDiscard.OwningPlayer;
                    if (player != null)
                    {
                        var sh = new SequenceHelper("DiscardCardsPerEffect", Match);
                        // Without a source, the sequence runs with no ArchID or description
                        // attributes.
                        if (source != null)
                        {
                            sh.Has(IronAttributes.ArchID, ((ObjectAttributes) source).GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));
                            
                            var card1Name = ((ObjectAttributes) source).GetAttribute(TCAttributes.Name).Value;
                            var playerName = ((ObjectAttributes) player).GetAttribute(TCAttributes.Name).Value;
                            var card2Name = ((ObjectAttributes) pieceToDiscard).GetAttribute(TCAttributes.Name).Value;


                            // These placeholders fill the "match.prompts.discardedCard" template
                            // with the source card, the owning player and the discarded card.
                            var textVariables = new TextVariables()
                                .WithObject("[card1]", card1Name)
                                .WithObject("[player]", playerName)
                                .WithObject("[card2]", card2Name);
                            var description = new LocalizableTextVariables("match.prompts.discardedCard", textVariables);

                            sh.Has(IronAttributes.Description, description);
                        }

                        yield return sh.Start();
                        // The move sits between Start and Stop, so it is grouped under the
                        // "DiscardCardsPerEffect" sequence.
                        yield return new Move(player.Discard, Match).Targeting(pieceToDiscard);
                        yield return sh.Stop();
                    }
                }
            }
        }
    }
}
