/*
 * Checks scenario-specific rules on IronMatch. Each test builds init data for a named scenario
 * with Scenario.BuildInitData. It then configures a match, passing Scenario.BuildAction where the
 * scenario's own win rule must fire. From there it either feeds JSON replies through Program.Play
 * or runs actions directly and reads playmat attributes. OnMessage handlers are installed before
 * Configure so early prompts and events are caught, and Configure, InitPVEGame and Start always
 * run in that order before any action.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Canis.actions;
using Canis.events;
using Canis.json;
using Canis.messages.sequence;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using gamelib.IronCanis.match.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.Example;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using Xunit;

namespace IronCanis.Tests
{
	public class ScenarioTests
	{
		[Fact]
		public void Tutorial01sFilterDropsAnOrderItsScriptDoesNotPlace()
		{
			// The same start gives the same entity ids, so a first match tells which ids the replies name.
			var probe = new IronMatch(1);
			// The probe is only configured, never started, so it yields entity ids without playing
			// anything.
			probe.Configure(Scenario.BuildInitData("Tutorial01", 1), null);
			var stark = probe.TurnOrderedPlayers.Single(p => !p.IsAI);
			var winterfell = ((IronPlaymat)probe.Playmat).GetMapNodeWithIndex(IronNodeIndex.Winterfell).EntityID;
			// Place picks the first order in Stark's pool whose OrderType list contains the type
			// and answers with it for Winterfell at counter 1; the same string is later matched in
			// the output.
			string Place(OrderTypes type) => JSON.ToJSON(new SelectionWithTargets { gameID = new GameID(1), counter = 1, selection = new EntityIDTargetResponses {
				entityID = winterfell, targetResponses = { new EntityListTargetResponse(new[] { stark.OrderPool.Children.First(o =>
					o.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(type)).EntityID }) } } });

			var output = new StringWriter();
			// The Defense reply precedes the March reply, so the filter must drop the first and
			// let the second through to the confirm step.
			Program.Play(new IronMatch(1), Scenario.BuildInitData("Tutorial01", 1), new StringReader(Place(OrderTypes.Defense) + "\n" + Place(OrderTypes.March) + "\n"), output);

			var lines = output.ToString().Split('\n');
			// Output is split only on '\n', so TrimEnd strips any trailing '\r' before the exact
			// comparison.
			Assert.Contains("the scenario's filter drops: " + Place(OrderTypes.Defense), lines.Select(l => l.TrimEnd()));
			Assert.DoesNotContain(lines, l => l.Contains("drops: " + Place(OrderTypes.March)));
			Assert.Contains(lines, l => l.Contains("IronCanis.match.actions.ConfirmOrders"));
		}

		[Fact]
		public void Tutorial01sHiddenMusterOptionsAreNotOffered()
		{
			var initData = Scenario.BuildInitData("Tutorial01", 1);
			var match = new IronMatch(1);
			CustomChoiceRequired muster = null;
			// Only the last CustomChoiceRequired seen is kept, so the assertion reads the Muster
			// prompt raised by the run below.
			match.OnMessage = (account, message) => { if (message is SequenceMessage { Message: CustomChoiceRequired c }) muster = c; };
			match.Configure(initData, null);
			match.InitPVEGame();
			match.Start();
			var playmat = (IronPlaymat)match.Playmat;
			match.Run("test", new Muster(match, playmat.GetHumanPlayer()).Targeting(playmat.GetMapNodeWithIndex(IronNodeIndex.WhiteHarbor)));

			// Exactly these two buttons, in this order, means the scenario hides every other
			// muster option at White Harbor.
			Assert.Equal(new[] { "addFootman.choice", "skipMuster.choice" }, muster.Buttons.Select(b => b.ID));
		}

		[Fact]
		public void Campaign05IsWonWhenTheHumanReachesTheTopOfKingsCourtOrWinsACombatThereAndNotWhenAnAIGetsThere()
		{
			// A fresh match per pass keeps the bid path from inheriting the game-over state of the
			// track path.
			foreach (bool byBid in new[] { false, true })
			{
				var initData = Scenario.BuildInitData("Campaign05", 1);
				var match = new IronMatch(1);
				match.OnMessage = (account, message) => { };
				match.Configure(initData, Scenario.BuildAction(match, initData));
				match.InitPVEGame();
				match.Start();
				var playmat = (IronPlaymat)match.Playmat;
				var tyrell = playmat.GetHumanPlayer();
				if (byBid)
				{
					// A bid sets the spots and reorders the tracks (TrackReorganize), then a combat won at the top ends the game.
					var top = match.TurnOrderedPlayers.First(p => playmat.GetKingsCourtIndex(p.House()) == 0);
					// The two KingsCourtSpot changes swap seats: whoever held index 0 takes
					// Tyrell's old index and Tyrell takes 0.
					match.Run("test", new ChangeAttribute<int?>(IronAttributes.KingsCourtSpot, playmat.GetKingsCourtIndex(tyrell.House()), match).Targeting(top));
					match.Run("test", new ChangeAttribute<int?>(IronAttributes.KingsCourtSpot, 0, match).Targeting(tyrell));
					match.Run("test", new ReorderTracksAction(match));
					// Reaching the top by a bid alone must not end the game; only the CombatWin
					// fired next does.
					Assert.False(playmat.GetAttributeValue(IronAttributes.GameOver, false));
					match.Run("test", ActionDecorators.Fire(new Event("CombatWin"), match));
					Assert.Equal("challenge_5_completed_top_kings_court", playmat.GetAttributeValue(IronAttributes.GameOverReason, (string)null));
				}
				else
				{
					// An AI moved to position 0 of King's Court must leave GameOver false.
					match.Run("test", new ChangePositionOnTrack(match.TurnOrderedPlayers.First(p => p.IsAI), Tracks.KingsCourt, 0, match));
					Assert.False(playmat.GetAttributeValue(IronAttributes.GameOver, false));
					match.Run("test", new ChangePositionOnTrack(tyrell, Tracks.KingsCourt, 0, match));
				}
				Assert.True(playmat.GetAttributeValue(IronAttributes.GameOver, false));
				// Both paths must name Tyrell, not the AI, as the override winner.
				Assert.Equal(tyrell.AccountID, playmat.GetAttributeValue(IronAttributes.OverrideWinner, AccountID.Empty));
			}
		}

		[Fact]
		public void Campaign10IsWonWhenTheHumanStandsInWinterfellAfterACombat()
		{
			var initData = Scenario.BuildInitData("Campaign10", 1);
			var match = new IronMatch(1);
			var requests = new Queue<SelectionMessage>();
			var events = new List<string>();
			// Selection requests are queued for answering later and event names are kept to look
			// for GameWin.
			match.OnMessage = (account, message) =>
			{
				if (message is SequenceMessage { Message: SelectionMessage request })
					requests.Enqueue(request);
				if (message is Event e)
					events.Add(e.EventName);
			};
			match.Configure(initData, Scenario.BuildAction(match, initData));
			match.InitPVEGame();
			match.Start();
			var playmat = (IronPlaymat)match.Playmat;
			var greyjoy = playmat.GetHumanPlayer();
			// With no Greyjoy unit in Winterfell, a CombatDone must not end the game.
			match.Run("test", new Event("CombatDone").Fire(match));
			Assert.False(playmat.GetAttributeValue(IronAttributes.GameOver, false));

			// A footman taken from the pool puts Greyjoy in Winterfell, so the second CombatDone
			// meets the win rule.
			greyjoy.FootmanPool.Children.First().MoveTo(playmat.GetMapNodeWithIndex(IronNodeIndex.Winterfell));
			match.Run("test", new Event("CombatDone").Fire(match));
			Assert.True(playmat.GetAttributeValue(IronAttributes.GameOver, false));
			Assert.Equal(greyjoy.AccountID, playmat.GetAttributeValue(IronAttributes.OverrideWinner, AccountID.Empty));
			Assert.True(playmat.GetAttributeValue(IronAttributes.CompletedScenarioTasks, false));
			Assert.True(match.GetMatchResults().players.First(p => p.accountID == greyjoy.AccountID).didWin);

			// The round is played out (the human's requests answered by its own AI profile) and the match ends with GameWin.
			while (!match.GetThread("match").IsEmpty && requests.Count > 0)
			{
				// The enumerator from SelectFrom is run to its end to answer the request with the
				// human's own AI profile before the match thread resumes; the loop stops once the
				// thread is empty or no request is waiting.
				for (var reply = greyjoy.SelectFrom(requests.Dequeue(), match); reply.MoveNext();) { }
				match.GetThread("match").Run();
			}
			Assert.True(match.GetThread("match").IsEmpty);
			Assert.Contains("GameWin", events);
		}
	}
}
