/*
 * Plays seat 0 of a seeded three-player game from the console's side and checks saving and the end
 * of a game. Play points the data folder at a test directory and loads any save named by --load.
 * It answers each open request with FirstAnswer after a JSON round trip and collects broadcast
 * effects and sequence starts, and History pulls the history log entries out of those. One test
 * reloads a save taken after 36 replies; the other ends a one-round game with a fixed winner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Canis.json;
using Canis.messages.effect;
using Canis.messages.sequence;
using Canis.utils.ids;
using dwd.core.match.messages.outgoing;
using IronCanis.achievements;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.Example;
using IronCanis.match;
using IronCanis.networking.messages;
using IronCanis.networking.messages.effect;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using Xunit;

namespace IronCanis.Tests
{
	public class SaveTests
	{
		// The console seat's first legal answer, handed to the match as typed JSON is.
		static object FirstAnswer(SelectionMessage request)
		{
			// A forced target request takes its lowest-keyed entity and, for each target list, the
			// first NumberToSelect targets, but always at least one, so NumberToSelect 0 still
			// sends one target. Unforced requests are declined with a null entity, moves with a
			// null choice, and reorders keep the offered order flattened. Anything else picks
			// choice 0.
			switch (request)
			{
				case SelectionWithTargetsRequired swtr when swtr.Forced && swtr.TargetMap.Count > 0:
					// Ordering by _ID makes the chosen entity the same in every run, since
					// dictionary order is not fixed.
					var first = swtr.TargetMap.OrderBy(p => p.Key._ID).First();
					return new SelectionWithTargets(swtr, first.Key, first.Value.OfType<EntityListTargetInformation>()
						.Select(i => new EntityListTargetResponse(i.ValidTargets.Take(Math.Max(1, i.NumberToSelect)))).ToList());
				case SelectionWithTargetsRequired swtr:
					return new SelectionWithTargets(swtr, null, new List<TargetResponse>());
				case MoveSelectionRequired msr:
					return new MoveSelection(msr.GameID, null, msr.Counter);
				case ReorderTargetsRequired rtr:
					return new SelectionWithTargets(rtr, null, new List<TargetResponse> { new EntityListTargetResponse(rtr.targetList.SelectMany(l => l)) });
				default:
					return new GameCustomChoice(request.GameID, 0, request.Counter);
			}
		}

		// The history entries of the game log that reached the players: one by one, or all at once on a reload (RestoreGameLogs).
		static IEnumerable<string> History(IEnumerable<object> sent) => sent
			.SelectMany<object, GameLogMessage>(m => m is SequenceStart s && s.Attributes.TryGetValue(IronAttributes.GameLogs, out var logs) ? logs : new[] { (m as GameLogEffectMessage)?.message })
			.Where(log => log?.GetLogType() == LogTypes.History).Select(JSON.ToJSON);

		// Plays seat 0 from the console's side for a number of replies; returns the match, the request left open and what was sent to all.
		static (IronMatch, SelectionMessage, List<object>) Play(string dir, int replies, string[] args, Action<IronMatch> setup = null)
		{
			// The environment variable is process-wide, so both Play calls of one test use the
			// same folder.
			Environment.SetEnvironmentVariable("IRONCANIS_DATA", dir);
			var opts = Program.Parse(new[] { "--players", "3", "--seed", "5", "--human", "0" }.Concat(args).ToArray());
			var initData = SaveGame.Load(opts, Program.BuildInitData(opts));
			var match = new IronMatch(5);
			SelectionMessage pending = null;
			var broadcast = new List<object>();
			match.OnMessage = (account, message) =>
			{
				// A selection sent to an account becomes the pending request; effects and sequence
				// starts sent to all players, with a null account, go to the returned list.
				if (account != null && message is SequenceMessage { Message: SelectionMessage s }) pending = s;
				if (account == null && message is EffectPlayed e) broadcast.Add(e.EffectMessage);
				if (account == null && message is SequenceMessage { Message: SequenceStart start }) broadcast.Add(start);
			};
			match.Configure(initData, null);
			setup?.Invoke(match);
			match.InitPVEGame();
			// Start runs only for a fresh game, not when the init data is marked as a reconnect.
			if (!initData.IsReconnect)
				match.Start();
			match.GetThread("match").Run();
			// The loop stops early once no request is open, so a game that ends before the reply
			// count returns a null pending request.
			for (int i = 0; i < replies && pending != null; i++)
			{
				var request = pending;
				pending = null;
				// Each answer passes through JSON the way typed input would, so serialisation is
				// exercised as well.
				match.Write(JSON.Deserialize(JSON.ToJSON(FirstAnswer(request))));
				match.GetThread("match").Run();
			}
			return (match, pending, broadcast);
		}

		[Fact]
		public void AGameReloadedFromItsSaveIsAtTheSameBoardLogAndRequest()
		{
			// A fresh folder per run keeps saves left by other runs out of the test.
			string dir = Path.Combine(Path.GetTempPath(), "ironcanis-save-" + Guid.NewGuid()), file = Path.Combine(dir, "saved.bin");
			var (saved, savedRequest, sent) = Play(dir, 36, new string[0]);
			// The save is copied aside before the reload runs in the same folder.
			File.Copy(Path.Combine(dir, "savedGames", "Skirmish.json"), file);
			var (reloaded, reloadedRequest, resent) = Play(dir, 0, new[] { "--load", file });

			// After 36 replies, the saved game's OnTurn reads 5.
			Assert.Equal(5, saved.Playmat.GetAttributeValue(Canis.attributes.TCAttributes.OnTurn, 0));
			Assert.Equal(JSON.ToJSON(saved.Playmat.Serialize()), JSON.ToJSON(reloaded.Playmat.Serialize()));
			Assert.Equal(JSON.ToJSON(savedRequest), JSON.ToJSON(reloadedRequest));
			Assert.Equal(saved.gameLogManager.getLogs().Count, reloaded.gameLogManager.getLogs().Count);
			// The reload hands the player the game log of the replayed replies: the entries the saved game had sent.
			var restored = History(resent.Where(m => m is SequenceStart { Sequence: "RestoreGameLogs" })).ToList();
			Assert.NotEmpty(restored);
			// The restored history must match the start of what the saved game broadcast, entry
			// for entry.
			Assert.Equal(History(sent).Take(restored.Count), restored);
		}

		[Fact]
		public void TheConsoleSeatWinningASkirmishIsTheWinnerWithItsHouseAchievementAndTheSaveIsDeleted()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ironcanis-save-" + Guid.NewGuid());
			var (match, open, broadcast) = Play(dir, 1000, new[] { "--house", "Baratheon", "--rounds", "1" },
				m => m.Playmat.Has(IronAttributes.OverrideWinner, new AccountID(1)));

			// With up to 1000 replies allowed, the game must end with no request left open.
			Assert.Null(open);
			Assert.True(match.GetMatchResults().players.Single(p => p.accountID == new AccountID(1)).didWin);
			var effect = Assert.Single(broadcast.OfType<AchievementsCompletedEffect>());
			Assert.Equal(new AccountID(1), effect.accountID);
			Assert.Contains(IronAchievements.OURS_IS_THE_FURY, effect.completedAchievements);
			Assert.Contains(IronAchievements.THE_SWIFT, effect.completedAchievements);
			Assert.False(File.Exists(Path.Combine(dir, "savedGames", "Skirmish.json")));
		}
	}
}
