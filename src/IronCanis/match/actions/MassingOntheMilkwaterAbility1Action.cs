/*
 * Keeps one chosen card in a player's hand and moves the rest to that player's discard, inside a
 * named message sequence.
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

namespace IronCanis.match.actions
{
    /// <summary>
    /// Massing on the Milkwater, when every card in hand has the highest strength:
    /// the player keeps the chosen card and discards the others.
    /// </summary>
    public class MassingOntheMilkwaterAbility1Action : Action
    {
        private readonly Entity source;

        public MassingOntheMilkwaterAbility1Action(Match m, Entity source) : base(m)
        {
            this.source = source;
        }

        public override IEnumerable<Action> execute()
        {
            var response = context.GetTarget<EntityIDTargetResponses>();
            // With no player chosen, the action does nothing.
            if (response.entityID == null)
            {
                yield break;
            }

            // The first entity of the first target response; an empty list leaves kept null, and
            // since no id equals null, every card is then discarded.
            var kept = ((EntityListTargetResponse) response.targetResponses.First()).EntityList.FirstOrDefault();
            var player = (IronPlayer) Match.Entities[response.entityID];

            var sh = new SequenceHelper("DiscardCardsPerEffect", Match);
            var textVariables = new TextVariables()
                .WithObject("[card1]", source.GetAttribute(TCAttributes.Name).Value.ToString())
                .WithObject("[player]", player.GetAttribute(TCAttributes.Name).Value.ToString());
            sh.Has(IronAttributes.Description, new LocalizableTextVariables("match.prompts.discardedCard", textVariables));
            sh.Has(IronAttributes.ArchID, source.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));

            // Start and Stop bracket the moves, so the discards are sent within one
            // DiscardCardsPerEffect sequence.
            yield return sh.Start();
            // ToList copies the hand first, so moving cards out can't change the collection being
            // walked.
            foreach (var card in player.Hand.Children.Where(card => card.EntityID != kept).ToList())
            {
                yield return new Move(player.Discard, Match).Targeting(card);
            }
            yield return sh.Stop();
        }
    }
}
