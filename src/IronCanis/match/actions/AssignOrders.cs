/*
 * Repeatedly asks one player to place orders, one picker round per pass of the loop, until a round
 * ends with no selection. Each round builds a SelectTargetsFrom picker over the player's current
 * order assignments and wraps a fresh MoveOrders action with it. It then streams the resulting
 * actions and emits a tutorial event. After the loop, the player's selection is marked finished.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.events;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.match.actions
{
	public class AssignOrders : Action
	{
		private readonly IronPlayer player;
        private readonly int selectionCounter;
        private bool notDone;

		public AssignOrders(Match m, IronPlayer player,int selectionCounter) : base(m)
		{
			this.player = player;
			this.selectionCounter = selectionCounter;
            // With no assignments at construction, execute skips the loop entirely and only yields
            // SelectionFinished.
            notDone = player.GetOrdersAssignments().Any();
		}
		
		public override IEnumerable<Action> execute()
		{
            while (notDone)
            {
                var choices = player.GetOrdersAssignments();
                var hasPlayableOrders = player.GetValidPlayOrders(true).Any();
                // More remains to assign only if some choice key is a non-order entity and the
                // player still has a playable order. Otherwise the prompt switches to the confirm
                // text, and the same flag is passed into the picker.
                var moreToAssign = choices.Any(choice => Match.Entities[choice.Key].IronType() != IronTypes.Order) && hasPlayableOrders;
                var loc = moreToAssign ? "IronCanis.match.actions.AssignOrders" : "IronCanis.match.actions.ConfirmOrders";
                
                var t = (TargetPicker<EntityIDTargetResponses>) new SelectTargetsFrom(choices, Match, false, moreToAssign, false)
                    .WithKind("AssignOrders")
                    .WithPrompt(loc)
                    .WithSelectionCounter(selectionCounter)
                    .WithContext(player);

                var moveOrders = new MoveOrders(Match);
                var selectOrder = ActionDecorators.Targeting(moveOrders, t);

                foreach (Action a in selectOrder)
                {
                    yield return a;
                }
                
                yield return TutorialCampaignEventEmitter.ShipsAtBlackwater((IronMatch) Match);

                // The loop runs again only when MoveOrders reports that this round's picker
                // produced a selection.
                notDone = moveOrders.SelectionMade;
            }
            
            //change to players next action when finished
            yield return SelectionUpdater.SelectionFinished(player, Match);
		}
		
		
	}
}
