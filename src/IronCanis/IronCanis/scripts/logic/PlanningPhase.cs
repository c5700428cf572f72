using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.utils.ids;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using IronCanis.networking.messages;
using Networking.selection;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions
{
	// Shared Planning phase
	public class PlanningPhase : Action
	{
		public PlanningPhase(Match match) : base(match)
		{
		}

		public override IEnumerable<Action> execute()
		{
			IronMatch ironMatch = ((IronMatch)Match);

			IronPlaymat playmat = ironMatch.Playmat;

            /* Part I - Uncommanded Vassals Choose Orders together */
		    // Get all uncommanded vassals
		    List<IronPlayer> allVassals = GetUncommandedVassals();

                // Choose Orders together
		    SequenceHelper sequenceHelper = new SequenceHelper("PlanningPhase.1", Match);
			var subActions = new List<IEnumerator<Action>>();

		    foreach (IronPlayer p in allVassals)
		    {
				subActions.Add(
				    new PlayerPlan(Match, p).Targeting(
				        p.Orders.Children,
				        p.Orders.Children.Count(), p.Orders.Children.Count(), false,
                        FiniteTargetPicker.SelectionSubtype.Orders
				    ));
		    }

			yield return sequenceHelper.Start();

			Context cc = new Context(Match, null);
			yield return new ConcurrentCompoundAction(subActions, cc).Until(() => allVassals.All(p => p.GetOrdersAssignments().Any()));
			yield return sequenceHelper.Stop();

            /* Part II - Every Player (including vassals) chooses orders one after another */
		    int numOrders = playmat.AllOrders
                .Select(o => o.Cards.Children.Count())
                .Sum();

            foreach (IronPlayer p in ironMatch.TurnOrderedPlayers)
		    {
				if (p.PlanningGranted)
					continue;
				
				yield return new SelectedFrom<Entity>(p.Orders.Children, numOrders, numOrders).Targeting(p);
			}
		}

		private List<IronPlayer> GetUncommandedVassals()
        {
	        return ((IronMatch)Match).TurnOrderedPlayers.Where(player =>
	        {
		        bool isVassal = player.GetAttributeValue(IronAttributes.IsVassal, false);
		        bool hasGiver = player.GetAttributeValue(IronAttributes.IsVassalTo, AccountID.Empty) != AccountID.Empty;

		        return isVassal && !hasGiver;
	        }).ToList();
        }
	}
}
