/*
 * Tests AI decisions on matches built from the example program's command-line arguments. NewMatch
 * runs parsing, init data, configuration and PvE start in the order the program needs. Most tests
 * rearrange pieces or attributes, run one action on the "match" thread and check the result. The
 * last test plays a whole five-player game through Program.Play with stderr captured, then
 * inspects the result and the game log.
 */
using System;
using System.IO;
using System.Linq;
using Canis.actions;
using Canis.entities;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.archetypes.cardArchs;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.Example;
using IronCanis.match;
using IronCanis.match.actions;
using Xunit;

namespace IronCanis.Tests
{
	public class AITests
	{
		/// <summary>A match configured from the example's arguments, as its start builds one.</summary>
		internal static IronMatch NewMatch(params string[] args)
		{
			// The match id is the game id from the init data. Configure runs before InitPVEGame,
			// and its second argument is null.
			var initData = Program.BuildInitData(Program.Parse(args));
			var match = new IronMatch((int)initData.GameID._ID);
			match.Configure(initData, null);
			match.InitPVEGame();
			return match;
		}

		[Fact]
		public void TheOrderChooserMarchesASiegeEngine()
		{
			var match = NewMatch("--players", "3");
			var ip = match.IronPlaymat;
			var player = match.TurnOrderedPlayers[0];
			// The area is a land area with no castle or stronghold and no piece of any house, so
			// the units placed next are alone there. First throws if no such area exists.
			Entity area = ip.Map.Children.First(n => n.IronType() == IronTypes.Land && !ip.HasCastleOrStronghold(n) && !n.Children.Any(c => c.House() != FamilyHouses.None));
			player.FootmanPool.Children[0].MoveTo(area);
			player.SiegeEnginePool.Children[0].MoveTo(area);

			// Once AssignOrders has run, an empty match thread means the AI answered every
			// selection itself and nothing is left waiting.
			match.Run("match", new AssignOrders(match, player, match.GetNextSelectionCounter()));

			Assert.True(match.GetThread("match").IsEmpty);
			Assert.Contains(OrderTypes.March, ip.GetOrder(area).OrderTypes());
		}

		[Fact]
		public void TheBiddingChooserBidsNothingAgainstWildlingsItKnowsAreSilenceAtTheWall()
		{
			var match = NewMatch("--players", "3");
			var ip = match.IronPlaymat;
			// Threat 12 and three power each: without what it knows, the last on the Iron Throne would bid the lowest pool, 3.
			match.Run("match", new ChangeAttribute<int?>(IronAttributes.WildlingIndex, 6, match).Targeting(ip));
			// Moves every power token after the first three back to the shared pool, so each
			// player holds exactly three.
			foreach (var p in match.TurnOrderedPlayers)
				foreach (var token in p.PowerPool.Children.Skip(3).ToList())
					token.MoveTo(ip.PowerTokenPool);
			// The last player on the Iron Throne track is the one with the highest index.
			var player = match.TurnOrderedPlayers.OrderBy(p => ip.GetIronThroneIndex(p.House())).Last();
			Entity silence = ip.WildlingDeck.Children.Single(c => c.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) == (TypedID)SilenceattheWall.archID);
			// Setting the player's WildlingCard attribute to Silence at the Wall is what lets the
			// bidding AI know the wildling card.
			match.Run("match", new ChangeAttribute<EntityID>(IronAttributes.WildlingCard, silence.EntityID, match).Targeting(player));

			match.Run("match", new BidOnTrack(Tracks.Wildling, match, player));

			// The default of -1 makes the test fail if no bid was stored.
			Assert.Equal(0, player.GetAttributeValue(IronAttributes.BidAmount, -1));
		}

		[Fact]
		public void AnEasyAttackerFarAheadPlaysItsWeakestCard()
		{
			var match = NewMatch("--players", "3", "--level", "1");
			var attacker = match.TurnOrderedPlayers[1];
			var defender = match.TurnOrderedPlayers[2];
			// Five knights march on one footman; the attacker holds its whole hand, the defender one card.
			var (from, zone) = CombatTests.KnightsInTheFingers(match, attacker, 5);
			defender.FootmanPool.Children[0].MoveTo(zone);
			// The defender keeps only its first card; all the others go to its discard.
			foreach (var card in defender.Hand.Children.Skip(1).ToList())
				card.MoveTo(defender.Discard);
			// This is measured before the march, while the attacker still holds its whole hand.
			int weakest = attacker.Hand.Children.Min(c => c.Strength());

			CombatTests.March(match, attacker, from, zone);

			Assert.True(match.GetThread("match").IsEmpty);
			// Single also checks that exactly one card was played and discarded.
			Assert.Equal(weakest, attacker.Discard.Children.Single().Strength());
		}

		[Fact]
		public void AnAllAIGameAtLevelThreePlaysToGameOverNamesAWinnerThrowsNoAIExceptionAndAsksAlliancesOfSeveralPlayers()
		{
			// AI errors are written to stderr, so stderr is captured to search it for "AI threw".
			// The finally block restores it even if Play throws.
			var errors = new StringWriter();
			var stderr = Console.Error;
			Console.SetError(errors);
			var match = new IronMatch(31);
			try
			{
				var initData = Program.BuildInitData(Program.Parse(new[] { "--players", "5", "--seed", "31", "--level", "3", "--personality", "Aggressive" }));
				// An empty input and a discarded output let the AI play every seat. An exit code
				// of 0 is expected.
				Assert.Equal(0, Program.Play(match, initData, new StringReader(""), TextWriter.Null));
			}
			finally { Console.SetError(stderr); }
			Assert.DoesNotContain("AI threw", errors.ToString());
			Assert.True(match.Playmat.GetAttributeValue(IronAttributes.GameOver, false));
			Assert.Single(match.GetMatchResults().players, p => p.didWin);
			var requests = match.gameLogManager.getLogs().Where(l => l.GetFlavor() == "RequestAlliance");
			// The log entries are grouped by requester. At least one requester must have asked two
			// or more distinct receivers.
			Assert.Contains(requests.GroupBy(l => l.GetRequester()), g => g.Select(l => l.GetReceiver()).Distinct().Count() > 1);
		}
	}
}
