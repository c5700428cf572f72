/*
 * Returns a selected card to its owner's hand and shows a notification. execute reads the first
 * entity ID of the first target response as the card. It builds a "DrawCardsPerEffect" sequence
 * that carries the source archetype, the owner's house and two localized descriptions, and moves
 * the card into the owner's hand inside that sequence.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.ids;
    using Canis.utils.localization;
    using data;
    using data.attributes;
    using gamelib.IronCanis.entities;
    using match.entities;
    using Networking.selection.messages.outgoing;
    using Networking.selection.targetresponse;
    
    /// <summary>
    /// Action for returning a card to the owning player's hand.
    /// </summary>
    public class ReturnToHand : Action {
        // The UCI for the source of this action.
        private readonly ArchetypeID sourceID;

        public ReturnToHand(Match m, ArchetypeID sourceID) 
                : base(m) {
            this.sourceID = sourceID;
        }

        public override IEnumerable<Action> execute() {
            EntityIDTargetResponses responses = this.context.GetTarget<EntityIDTargetResponses>();
            
            // Only the response's entityID is checked here. The card itself comes from the first
            // target response list, and an empty list or an unknown ID does nothing.
            if (responses.entityID != null) {
                EntityListTargetResponse idList = (EntityListTargetResponse) responses.targetResponses.First();
                Entity cardToReturn;
                if (idList.EntityList.Any() && this.Match.Entities.TryGetValue(idList.EntityList.First(), out cardToReturn)) {
                    IronPlayer player = (IronPlayer)cardToReturn.OwningPlayer;
                    
                    // Notify the player that they've gotten a card back.
                    SequenceHelper sh = new SequenceHelper("DrawCardsPerEffect", this.Match);
                    sh.Has(IronAttributes.ArchID, sourceID);
                    // The first description uses the "prompts.highestBidderReward" text key. The
                    // house is passed as a nullable FamilyHouses value.
                    sh.Has(IronAttributes.House, (FamilyHouses?) player.ourHouse).Has(IronAttributes.Description, new LocalizableText("prompts.highestBidderReward"));
                    // The [card] placeholder is filled with the card's Name attribute as a string,
                    // and [player] with the name of the owner's house.
                    TextVariables variables = new TextVariables().WithObject("[card]", cardToReturn.GetAttribute<LocalizableText>(TCAttributes.Name).Value.ToString()).WithObject("[player]", player.ourHouse.ToString());
                    LocalizableTextVariables returnedCardText = new LocalizableTextVariables("prompts.returnedSingleCard", variables);
                    sh.Has(IronAttributes.Description2, (LocalizableText) returnedCardText);
                    yield return sh.Start();
                    // The move happens between Start and Stop, so the client shows the
                    // notification together with the card's return.
                    yield return this.Targeting(new Move(player.Hand, this.Match), cardToReturn);
                    yield return sh.Stop();
                }
            } 
        }
    }
}
