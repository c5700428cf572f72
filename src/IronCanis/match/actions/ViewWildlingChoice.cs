using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using Canis.entities;
using Canis.utils.ids;
using Utils;


namespace IronCanis.match.actions
{
	//This chunk of code moves a card to the bottom of the pile (depending on raven input selection from ther player)
	public class ViewWildlingChoice : Canis.actions.Action
    {
        /// <summary>
        /// Shows the Raven player the top wildling card and lets them leave it on top or move it to
        /// the bottom.
        /// </summary>
        public ViewWildlingChoice(Canis.Match m) : base(m) { }

        public override IEnumerable<Canis.actions.Action> execute()
        {
            var im = (IronMatch)Match;
            var ip = (IronPlaymat)Match.Playmat;
            var raven = im.GetRavenPlayer();

            var deck = ip.WildlingDeck;

            // With an empty deck, no choice is offered.
            if(!deck.Children.IsEmpty())
            {
                // Index 0 is the top of the deck.
                var topCard = deck.ChildAt(0);
                var leaveOnTopActions = new List<Canis.actions.Action>{
                    ActionDecorators.Targeting(new ChangeAttribute<EntityID>(IronAttributes.WildlingCard, topCard.EntityID, Match), raven)
                };
                // Leaving the card on top records its ID on the Raven player.
                leaveOnTopActions.Add(new Canis.actions.ChainedAction(Match, im.gameLogManager.RavenChoiceTop()));

                // To move the card to the bottom, the WildlingCard attribute is first cleared from
                // players, then the card moves to the last index. Count is taken now, so in a
                // 5-card deck that is index 4.
                var moveToBottomActions = new List<Canis.actions.Action>{
                    new ClearWildlingCardFromPlayers(Match),
                    ActionDecorators.Targeting(new Canis.actions.Move(ip.WildlingDeck, Match, ip.WildlingDeck.Children.Count - 1), topCard)
                };
                moveToBottomActions.Add(new Canis.actions.ChainedAction(Match, im.gameLogManager.RavenChoice()));

                var topCardPicker = new Canis.context.targetpickers.SelectedCustomChoice(Match, new [] { 
                    new Canis.utils.localization.LocalizableText("IronCanis.match.actions.RavenChoice.LeaveOnTop"),
                    new Canis.utils.localization.LocalizableText("IronCanis.match.actions.RavenChoice.MoveToBottom")
                }).WithSource(raven.EntityID)
                    .WithPrompt("IronCanis.match.actions.RavenChoice.LeaveCardOnTopOrMoveToBottom")
                    .WithKind("RavenChoiceTopBottom");

                // The picker carries the card ID so the chooser can see which card is in question.
                topCardPicker.Has(IronAttributes.WildlingCard, topCard.EntityID);

                var revealCardAction = ActionDecorators.Targeting(
                    new Canis.actions.CustomChoiceActions(Match,
                        // needs to be set to exactly these two options since they'll be hardcoded into JSON and the client expects it to be in a certain order
                        new Canis.actions.Action[] { 
                            new Canis.actions.ChainedAction(Match, leaveOnTopActions),
                            new Canis.actions.ChainedAction(Match, moveToBottomActions)
                        }
                    ), topCardPicker
                ).WithContext(raven);
                
                // The Raven player makes the choice, and other players are shown the opponent
                // prompt.
                yield return new SelectionAction(raven, revealCardAction, "IronCanis.match.actions.RavenChoice.OpponentLeaveCardOnTopOrMoveToBottom", Match);
            }
        }
    }
}
