/*
 * Resolves the order entity in context.Target for the player who owns it. A Muster order goes
 * straight to MusterAll. Any other order offers a two-way choice between mustering and
 * consolidating. Mustering sets FiniteSelectionOfEntities to the order's area, listed twice when
 * the area holds a stronghold and once otherwise, before MusterAll runs. Both paths end by moving
 * the order back to the player's order pool.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.events;
using Canis.utils.ids;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using JsonFx.Json;

namespace IronCanis.match.actions
{
	public class ChooseHowToConsolidate : Action
	{
		
		public ChooseHowToConsolidate(Match m) : base(m)
		{
		}

		public override IEnumerable<Action> execute()
		{
			var musterOrder = context.Target;
			var player = (IronPlayer) musterOrder.OwningPlayer;

			// For a Muster order, the player is not offered consolidation.
			if (musterOrder.OrderTypes().Contains(IronCanis.data.OrderTypes.Muster))
			{
				var musterSpots = new List<EntityID>();
				
				//allow an extra muster if musterOrder has a sibling stronghold
				if (musterOrder.Parent.Children.Exists(child => child.IronType() == IronTypes.Stronghold))
				{
					musterSpots.Add(musterOrder.Parent.EntityID);
					musterSpots.Add(musterOrder.Parent.EntityID);
				}
				else
				{
					musterSpots.Add(musterOrder.Parent.EntityID);
				}

                // The spot list is stored on the player before MusterAll is yielded.
                yield return ActionDecorators.Targeting(new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, musterSpots, Match), player);

                yield return new SelectionAction(player, new MusterAll(Match, player, "MusterSingle", false, false), "IronCanis.match.actions.OpponentMusterAll", Match);
                
                //go back to order pool
                yield return ActionDecorators.Targeting(new Move(player.OrderPool, Match, -1), musterOrder);
				// Stops here so the muster-or-consolidate choice below is not also offered.
				yield break;
			}
				
			// Only this path announces the player as selecting here; the Muster path relies on
			// SelectionAction with its own opponent prompt.
			yield return SelectionUpdater.MakesSelection(player, "IronCanis.match.actions.OpponentChooseToMusterOrConsolidate", Match);
			
			var allowedSpots = new List<EntityID>();
			
			//allow an extra muster if musterOrder has a sibling stronghold
			if (musterOrder.Parent.Children.Exists(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Stronghold))
			{
				allowedSpots.Add(musterOrder.Parent.EntityID);
				allowedSpots.Add(musterOrder.Parent.EntityID);
			}
			else
			{
				allowedSpots.Add(musterOrder.Parent.EntityID);
			}
			// The spot list is set inside the chain, so it is written only if the muster choice is
			// taken.
			var muster = new ChainedAction(Match, new Action[]
			{
				ActionDecorators.Targeting(new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, allowedSpots, Match), player),
				new MusterAll(Match, player, "MusterSingle", false, false)
			});
			
			var popupVariables = new TextVariables().WithObject("[area]", musterOrder.Parent.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
			var popupDescription = new LocalizableTextVariables("IronCanis.match.actions.ChooseToMusterOrConsolidate", popupVariables);
			
			// The choice labels and actions share one order: index 0 runs the muster chain and
			// index 1 runs ConsolidateOrder.
			yield return ActionDecorators.Targeting(
					new CustomChoiceActions(Match, new Action[] { muster, new ConsolidateOrder(musterOrder, Match) }),
					((TargetPicker<int>) new SelectedCustomChoice(Match, new[] { new LocalizableText("Muster.choice"), new LocalizableText("Consolidate.choice") })
						.WithSource(musterOrder.EntityID))
					.WithPrompt(popupDescription).WithKind("MusterOrConsolidate"))
                .WithContext(player);
			// The selection is finished before the order returns to the pool.
			yield return SelectionUpdater.SelectionFinished(player, Match);
			
			//go back to order pool
			yield return ActionDecorators.Targeting(new Move(player.OrderPool, Match, -1), musterOrder);
		}
	}
}
