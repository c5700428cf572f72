/*
 * Runs the shared planning phase. It first sets the playmat's Phase to Planning inside a
 * "PhaseChange" sequence, then hands vassals to commanders. Orders are then collected in two
 * simultaneous rounds: first vassals with no IsVassalTo, then everyone else in turn order. In the
 * second round, commanders order for their vassals through VassalAssignOrders. Finally, unless the
 * match init data sets SkipRavenChoice, the GetRavenPlayer holder chooses between replacing an
 * order and viewing the wildling card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.utils.ids;
using Networking;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using gamelib.IronCanis.match.actions;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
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

			IronPlaymat playmat = ironMatch.IronPlaymat;

			SequenceHelper phaseSequence = new SequenceHelper("PhaseChange", Match);
			yield return phaseSequence.Start();
			yield return new ChangeAttribute<int?>(IronAttributes.Phase, (int)IronPhases.Planning, Match).Targeting(playmat);
			yield return phaseSequence.Stop();

			/* Part 0 - In Iron Throne order, each player takes the next vassal to command this round */
			List<IronPlayer> commanders = ironMatch.GetNonVassalPlayers(), vassals = ironMatch.GetVassalPlayers();
			// Round-robin over commanders in the order GetNonVassalPlayers returns. For example,
			// with 2 commanders and 3 vassals, vassals 0 and 2 go to commander 0 and vassal 1 to
			// commander 1.
			for (int i = 0; i < vassals.Count; i++)
				yield return new ChangeAttribute<AccountID>(IronAttributes.IsVassalTo, commanders[i % commanders.Count].AccountID, Match).Targeting(vassals[i]);
			// Each commander's CommandsVassals is rebuilt from IsVassalTo after all vassal
			// assignments above have been yielded.
			foreach (IronPlayer commander in commanders)
				yield return new ChangeAttribute<List<AccountID>>(IronAttributes.CommandsVassals, vassals.Where(v => v.IsVassalTo() == commander).Select(v => v.AccountID).ToList(), Match).Targeting(commander);

			/* Part I - Uncommanded Vassals Choose Orders together */
			List<IronPlayer> uncommandedVassals = GetUncommandedVassals();
			// Uncommanded vassals choose first and apart, so the later round can exclude them with
			// Except.
			foreach (Action action in AssignTogether(uncommandedVassals))
				yield return action;

			/* Part II - Every other Player chooses orders together, commanders also for their vassals */
			foreach (Action action in AssignTogether(ironMatch.TurnOrderedPlayers.Except(uncommandedVassals).ToList()))
				yield return action;

			/* Part III - The holder of the Messenger Raven may replace an order or look at the top wildling card */
			if (((IronMatchInitData)Match.matchInitData).SkipRavenChoice)
				yield break;

			IronPlayer raven = ironMatch.GetRavenPlayer();
			// The replace-order option is a RavenChoice aimed at a selection from GetRavenChoices.
			// The two false flags are passed to SelectTargetsFrom unchanged.
			var replaceOrder = ActionDecorators.Targeting(new RavenChoice(Match),
				new SelectTargetsFrom(raven.GetRavenChoices(), Match, false, false).WithKind("RavenChoice").WithPrompt("IronCanis.match.actions.RavenChoice.ReplaceOrder").WithContext(raven));
			// The two actions are listed in the same order as the two choice texts, replace order
			// first and view wildling card second.
			var ravenChoice = ActionDecorators.Targeting(
				new CustomChoiceActions(Match, replaceOrder, new ViewWildlingChoice(Match)),
				new SelectedCustomChoice(Match,
					new LocalizableText("IronCanis.match.actions.RavenChoice.ReplaceOrder"),
					new LocalizableText("IronCanis.match.actions.RavenChoice.ViewWildlingCard"))
					.WithSource(raven.EntityID).WithPrompt("IronCanis.match.actions.RavenChoice").WithKind("RavenChoice")).WithContext(raven);
			// Wraps the choice in a SelectionAction for the raven holder, using the opponent
			// prompt key for the other players.
			yield return new SelectionAction(raven, ravenChoice, "IronCanis.match.actions.RavenChoice.OpponentRavenChoice", Match);
		}

		/// <summary>
		/// Starts one order-assignment enumerator per player and runs them all in one
		/// SimultaneousAction. An empty list yields nothing, so no TurnOnSelections goes out.
		/// </summary>
		private IEnumerable<Action> AssignTogether(List<IronPlayer> players)
		{
			if (!players.Any())
				yield break;

			List<IronPlayer> uncommanded = GetUncommandedVassals();
			var subActions = new List<IEnumerator<Action>>();
			foreach (IronPlayer p in players)
			{
				// A commanded vassal gets VassalAssignOrders, since its commander picks for it.
				// Everyone else, including uncommanded vassals, gets AssignOrders, and each action
				// takes its own selection counter.
				Action assign = p.IsVassal() && !uncommanded.Contains(p)
					? new VassalAssignOrders(Match, p, Match.GetNextSelectionCounter())
					: new AssignOrders(Match, p, Match.GetNextSelectionCounter());
				subActions.Add(assign.GetEnumerator());
			}

			// Selections are turned on only for players who choose for themselves, leaving out
			// vassals that have a commander.
			yield return new TurnOnSelections("IronCanis.match.actions.OpponentAssignOrders", Match, players.Where(p => !p.IsVassal() || uncommanded.Contains(p)));
			yield return new SimultaneousAction(subActions, Match);
		}

		/// <summary>
		/// A vassal counts as uncommanded when IsVassal is true and IsVassalTo still holds
		/// AccountID.Empty. The result keeps TurnOrderedPlayers order.
		/// </summary>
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
