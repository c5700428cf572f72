// Stand-in for the Asmodee game-server SDK: the server manager, which here is the game server itself, in process.
// It keeps the games (HostedGame) and queues what the server sends back to the local client. AsmodeeMatch expects
// those callbacks after its calls return, so nothing is delivered until the host calls Pump().
// The local client is one player's connection; it also plays the AI players. Acting for other players is left to
// the host, which calls GameWorkflow with their ids.
using System;
using System.Collections.Generic;
using System.Linq;
using com.daysofwonder;

namespace AsmodeeNet.Network.ScalableServer
{
	public class ScalableServerManager
	{
		readonly Dictionary<long, HostedGame> games = new Dictionary<long, HostedGame>();
		readonly Queue<Action> outbox = new Queue<Action>();
		bool pumping;

		public ScalableServerManager()
		{
			GameWorkflow = new GameWorkflow(this);
			ServerConnection = new ServerConnection(this);
			GeneralWorkflow = new GeneralWorkflow(this);
		}

		public GameWorkflow GameWorkflow { get; }
		public ServerConnection ServerConnection { get; }
		public GeneralWorkflow GeneralWorkflow { get; }
		public AuthenticationWorkflow AuthenticationWorkflow { get; } = new AuthenticationWorkflow();

		// Host: a new game, whose first action (turn index 1) is required of the local player.
		public HostedGame CreateGame(long gameId, int localPlayerId, IEnumerable<int> playerIds, IEnumerable<int> aiPlayerIds)
		{
			var game = new HostedGame(gameId, localPlayerId, playerIds, aiPlayerIds);
			games[gameId] = game;
			GameWorkflow.SendPresence(game);
			GameWorkflow.RequireAction(game, localPlayerId, new List<PlayerPregameData>());
			return game;
		}

		public HostedGame GetGame(long gameId) => games.TryGetValue(gameId, out var game) ? game : null;

		// Host: the idle timer of a player ran out.
		public void TimeOut(long gameId, int playerId) => GameWorkflow.TimeOut(GetGame(gameId), playerId);

		// Host: delivers, in order, what the server sent, and what it sends meanwhile; returns how many were delivered.
		public int Pump()
		{
			if (pumping)
				return 0;
			pumping = true;
			var count = 0;
			try
			{
				while (true)
				{
					Action delivery;
					lock (outbox)
					{
						if (outbox.Count == 0)
							break;
						delivery = outbox.Dequeue();
					}
					delivery();
					count++;
				}
			}
			finally
			{
				pumping = false;
			}
			return count;
		}

		internal void Send(Action delivery)
		{
			lock (outbox)
				outbox.Enqueue(delivery);
		}
	}

	// What the server keeps of a game.
	public class HostedGame
	{
		internal HostedGame(long gameId, int localPlayerId, IEnumerable<int> playerIds, IEnumerable<int> aiPlayerIds)
		{
			GameId = gameId;
			LocalPlayerId = localPlayerId;
			PlayerIds = playerIds.ToList();
			AiPlayerIds = new HashSet<int>(aiPlayerIds);
			NextPlayerIds = PlayerIds.Where(id => id != localPlayerId).Prepend(localPlayerId).ToList();
		}

		public long GameId { get; }
		public int LocalPlayerId { get; }
		public List<int> PlayerIds { get; }
		public HashSet<int> AiPlayerIds { get; }
		// The committed IronGameState, as bytes.
		public byte[] State { get; internal set; } = new byte[0];
		public int TurnIndex { get; internal set; } = 1;
		public GameStatus Status { get; internal set; } = GameStatus.Running;
		public List<FinalScore> FinalScores { get; internal set; }
		// The turn time given with the last commit, in seconds (0: the server's default).
		public int IdleTime { get; internal set; }
		public int PauseTime { get; internal set; }

		internal List<int> NextPlayerIds;
		internal List<int> SimultaneousPlayers = new List<int>();
		internal readonly Dictionary<int, byte[]> UserData = new Dictionary<int, byte[]>();
		internal readonly List<int> Forfeiters = new List<int>();

		internal bool IsLocal(int playerId) => playerId == LocalPlayerId || AiPlayerIds.Contains(playerId);

		internal List<Player> Players() => PlayerIds.Select(id => new Player { Id = id }).ToList();

		internal List<PlayerPregameData> CollectUserData() => SimultaneousPlayers.Where(UserData.ContainsKey)
			.Select(id => new PlayerPregameData { PlayerId = id, Data = Google.Protobuf.ByteString.CopyFrom(UserData[id]) }).ToList();

		internal StatusReport Report()
		{
			var turnId = NextPlayerIds.FirstOrDefault();
			var report = new StatusReport
			{
				Status = Status,
				GameId = GameId,
				TurnIndex = TurnIndex,
				Data = Google.Protobuf.ByteString.CopyFrom(State),
				TurnId = turnId,
				ActivePlayer = SimultaneousPlayers.Count > 0 || IsLocal(turnId) ? LocalPlayerId : turnId,
			};
			report.Players.AddRange(Players());
			report.UserData.AddRange(CollectUserData());
			report.PlayerUserDataRequired.AddRange(SimultaneousPlayers);
			report.PlayerUserDataUpdated.AddRange(SimultaneousPlayers.Where(UserData.ContainsKey));
			report.Forfeiters.AddRange(Forfeiters);
			return report;
		}
	}
}
