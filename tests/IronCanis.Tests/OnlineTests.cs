/*
 * Plays a networked game against an in-process server and checks that a second match, joining
 * after the first committed a turn, rebuilds the same state. Join connects a match, then
 * alternates server.Pump with running its match thread until the pump reports nothing done. Board
 * serialises the whole game state to JSON so the two matches can be compared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AsmodeeNet.Foundation;
using Canis.actions;
using Canis.json;
using Google.Protobuf;
using IronCanis.Example;
using IronCanis.match;
using Xunit;

namespace IronCanis.Tests
{
	public class OnlineTests : System.IDisposable
	{
		// AsmodeeMatch sets the message-action factory for every match; the other tests play offline.
		public void Dispose() => ActionDecorators.MessageActionFactory = new DefaultMessageActionFactory();

		[Fact]
		public void ACommittedTurnComesBackToASecondMatchAsTheSameGameState()
		{
			var initData = Program.BuildInitData(Program.Parse(new[] { "--players", "3", "--seed", "5", "--human", "0" }));
			initData.options.Remove("Skirmish");
			CoreApplication.Instance = new CoreApplication();
			var server = CoreApplication.Instance.ScalableServerManager;
			var game = server.CreateGame(5, 1, new[] { 1, 2, 3 }, new[] { 2, 3 });
			IronMatch Join()
			{
				var joined = Online.Join(initData, 1, TextWriter.Null, new Dictionary<int, Networking.selection.messages.SelectionMessage>());
				while (server.Pump() > 0)
					joined.GetThread("match").Run();
				return joined;
			}
			string Board(IronMatch m) => JSON.ToJSON(new SerializeGameState(m.Playmat, m.TurnOrderedPlayers.Select(p => p.AccountID), m).GetState());

			// The console seat gives its first orders; the planning turn is merged and committed, and the game runs on
			// until the server waits on that seat again.
			var first = Join();
			// Each pair is an area entity and an order entity placed in a reply's JSON. The final
			// (0, 0) instead writes a reply with a null entity and no responses.
			foreach (var (area, order) in new[] { (190, 354), (192, 356), (202, 358), (0, 0) })
				first.Write(JSON.Deserialize("{\"name\":\"SelectionWithTargets\",\"counter\":1,\"selection\":" + (area == 0 ? "{\"entityID\":null,\"targetResponses\":[]}}"
					: $"{{\"entityID\":{area},\"targetResponses\":[{{\"name\":\"EntityListTargetResponse\",\"entityList\":[{order}]}}]}}}}")));
			while (server.Pump() > 0)
				first.GetThread("match").Run();
			// A TurnIndex above 2 shows the planning turn was committed and play went on past it.
			Assert.True(game.TurnIndex > 2);

			// The first match is marked as reloading and cleaned up before the second joins with
			// IsReconnect set.
			first.ReloadingMatch = true;
			first.CleanupAsmodeeMatch();
			initData.IsReconnect = true;
			var second = Join();
			// The rejoined match's current state bytes must equal the server's stored state, and
			// its board must equal the first match's board.
			Assert.Equal(game.State, second.AsmodeeMatch.CurrentGameState.ToByteArray());
			Assert.Equal(Board(first), Board(second));
		}
	}
}
