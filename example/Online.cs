using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AsmodeeNet.Foundation;
using AsmodeeNet.Network.ScalableServer;
using Canis.json;
using com.daysofwonder;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.networking.protobuf;
using Canis.messages.sequence;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;

namespace IronCanis.Example
{
	/// <summary>--online: what the Unity client did in an online game, against the in-process Asmodee server stand-in
	/// (stubs/AsmodeeNet). The match runs through AsmodeeMatch; the console seat is the local player, and this client
	/// also plays the AI seats. Each pass steps the match thread (the client's frame) and delivers what the server sent;
	/// with nothing to deliver, a typed line is read: a reply (it has a "counter") that the open request offers (Program.Refuses) goes to IronMatch.Write, any other
	/// message (ResignPBMGame, SetTimer, ClearTimer) to the match's message router. --reconnect N leaves the game after
	/// turn index N and joins it again, a new match caught up from the state the server keeps; a reply to a request of
	/// the match left behind is dropped.</summary>
	public static class Online
	{
		public static int Play(Dictionary<string, string> opts, IronMatchInitData initData, TextReader input, TextWriter output)
		{
			var humans = initData.ironPlayers.Where(p => p.isHuman).ToList();
			if (humans.Count != 1)
			{
				Console.Error.WriteLine("--online needs one --human seat");
				return 2;
			}
			initData.options.Remove("Skirmish");
			initData.IsLiveGame = true;
			initData.options["Live"] = "True";
			int local = (int)humans[0].accountID._ID;
			int reconnectAt = opts.TryGetValue("reconnect", out var r) ? int.Parse(r) : -1;

			CoreApplication.Instance = new CoreApplication();
			var server = CoreApplication.Instance.ScalableServerManager;
			var game = server.CreateGame(initData.GameID._ID, local, initData.ironPlayers.Select(p => (int)p.accountID._ID),
				initData.ironPlayers.Where(p => !p.isHuman).Select(p => (int)p.accountID._ID));
			var asked = new Dictionary<int, SelectionMessage>();
			var match = Join(initData, local, output, asked);
			int turn = game.TurnIndex, timedOutAt = 0;
			while (true)
			{
				match.GetThread("match").Run();
				if (server.Pump() > 0)
				{
					if (game.TurnIndex != turn)
						output.WriteLine($"server: turn index {turn = game.TurnIndex}, state {game.State.Length} bytes, idle time {game.IdleTime} s, pause time {game.PauseTime} s, "
							+ $"alliance actions {IronGameState.Parser.ParseFrom(game.State).AllianceActions.Count}");
					if (reconnectAt >= 0 && turn > reconnectAt)
					{
						reconnectAt = -1;
						output.WriteLine("client: leaves the game and reconnects");
						match.ReloadingMatch = true;
						match.CleanupAsmodeeMatch();
						initData.IsReconnect = true;
						asked.Clear();
						match = Join(initData, local, output, asked);
					}
					continue;
				}
				if (game.Status != GameStatus.Running)
					break;
				if (!asked.Keys.Any(match.HasPendingResponse))
				{
					// Nothing is asked of the console seat, yet the server waits on it: its idle timer runs out.
					if (timedOutAt == turn)
					{
						Console.Error.WriteLine("the game is stuck at turn index " + turn);
						return 1;
					}
					output.WriteLine($"server: player {local} timed out");
					server.TimeOut(game.GameId, local);
					timedOutAt = turn;
					continue;
				}
				if (!Program.ReadReply(input, output, out object reply))
					return 1;
				if (reply == null)
					continue;
				int? counter = Program.Counter(reply);
				if (counter == null && reply is Dictionary<string, object> message)
				{
					bool handled = match.MessageRouter.Handle(reply, message.TryGetValue("name", out var name) ? name as string : null, humans[0].accountID);
					output.WriteLine($"client: {name} {(handled ? "handled" : "not handled")}; turn timer {match.Playmat.GetAttributeValue(IronAttributes.IdleTimerOverride, 0)} s, "
						+ $"pause {match.Playmat.GetAttributeValue(IronAttributes.PauseTimerAmount, 0)} ms");
				}
				else if (counter is int made && !asked.ContainsKey(made))
					output.WriteLine("client: drops a reply to a request this match didn't make: " + JSON.ToJSON(reply));
				else if (counter is int offered && (match.HasPendingResponse(offered) ? Program.Refuses(reply, asked[offered])
					: "no open request has counter " + offered) is string why)
					output.WriteLine("refused: " + why);
				else
					match.Write(reply);
			}
			if (game.FinalScores == null)
			{
				output.WriteLine("Game over without scores (forfeited)");
				return 0;
			}
			output.WriteLine("Final scores:");
			foreach (var score in game.FinalScores)
				output.WriteLine($"  player {score.PlayerId}  rank {score.GameRank}  score {score.GameScore}");
			return 0;
		}

		// A new match on the game, fresh or (initData.IsReconnect) caught up from the server's state.
		public static IronMatch Join(IronMatchInitData initData, int local, TextWriter output, Dictionary<int, SelectionMessage> asked)
		{
			var match = new IronMatch((int)initData.GameID._ID);
			match.OnMessage = (account, message) =>
			{
				if (message is SequenceMessage { Message: SelectionMessage request })
					asked[request.Counter] = request;
				if (message is Canis.messages.effect.EffectPlayed { EffectMessage: IronCanis.networking.messages.effect.GameLogEffectMessage log })
					match.AsmodeeMatch.UpdateAllianceActions(log.message); // as the client's game log did with each message it showed
				output.WriteLine($"{(account == null ? "all" : "player " + account)}: {JSON.ToJSON(message)}");
			};
			match.Configure(initData, null);
			match.InitAsmodeeMatch(local);
			if (!initData.IsReconnect)
				match.Start();
			return match;
		}
	}
}
