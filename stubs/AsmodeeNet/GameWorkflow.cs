// Stand-in for the Asmodee game-server SDK: the game workflow. Commits, simultaneous-turn data, forfeits and game
// over change the game on the server at once; the answers and what the server sends to the local client are queued
// (ScalableServerManager.Pump delivers them).
// - CommitAction: the state is stored and the turn index advances; the next player (if the local client plays it)
//   gets ActionRequired, or, when the next turn is simultaneous, the client gets UserDataUpdateRequired and each AI
//   participant times out at once, which is how the client comes to play it.
// - UpdateUserData: stores a participant's data; once all participants have sent theirs, the local player gets
//   ActionRequired with all of it, merges it and commits.
using System;
using System.Collections.Generic;
using System.Linq;
using com.daysofwonder;
using com.daysofwonder.@async;
using Google.Protobuf;

namespace AsmodeeNet.Network.ScalableServer
{
	public class GameWorkflow
	{
		public enum Presence { Connected, Disconnected }

		readonly ScalableServerManager server;

		internal GameWorkflow(ScalableServerManager server)
		{
			this.server = server;
		}

		public event Action<Dictionary<int, Presence>> PresenceDidChange;
		public event Action<long, byte[], List<Player>, List<int>, int, int, GameClock, List<PlayerPregameData>, List<PlayerPregameData>, int> actionRequiredListener;
		public event Action<long, int, List<int>, byte[]> userDataUpdateRequiredListener;
		public event Action<long, byte[], int, List<Player>, List<int>, PlayerTimeoutRequest.Types.PlayerStatus, int, GameStatus, List<PlayerPregameData>> playerTimeoutListener;
		public event Action<long, int, int, byte[], List<StatusReport.Types.PlayerClock>> gameStateUpdatedListener;

		// An ActionRequired that came while nobody listened.
		public ActionRequiredRequest CachedRequest { get; set; }

		// unknown5, unknown9..11: what the game passes there (null, true, 0, null) is not used by the stand-in.
		public void CommitAction(Action<ErrorCode?> callback, long gameId, int playerId, byte[] state, List<int> nextPlayerIds, object unknown5, int turnIndex,
			bool nextSimultaneous, List<int> simultaneousPlayers, bool unknown9, int unknown10, object unknown11, int pauseTime, int idleTime)
		{
			var game = server.GetGame(gameId);
			var error = game == null ? ErrorCode.GameNotFound
				: game.Status != GameStatus.Running ? ErrorCode.NotExpected
				: turnIndex != game.TurnIndex ? ErrorCode.WrongTurnIndex
				: ErrorCode.Ok;
			server.Send(() => callback?.Invoke(error));
			if (error != ErrorCode.Ok)
				return;

			game.State = state.ToArray();
			game.TurnIndex++;
			game.NextPlayerIds = nextPlayerIds.ToList();
			game.SimultaneousPlayers = nextSimultaneous ? (simultaneousPlayers ?? nextPlayerIds).ToList() : new List<int>();
			game.UserData.Clear();
			game.PauseTime = pauseTime;
			game.IdleTime = idleTime;

			var newState = game.State;
			var newTurnIndex = game.TurnIndex;
			if (game.IsLocal(playerId))
				server.Send(() => server.ServerConnection.Raise(new ActionCommitedRequest { TurnIndex = turnIndex }, gameId));
			else
				server.Send(() =>
				{
					server.ServerConnection.Raise(new GameStateUpdatedRequest { TurnIndex = newTurnIndex }, gameId);
					gameStateUpdatedListener?.Invoke(gameId, playerId, newTurnIndex, newState, new List<StatusReport.Types.PlayerClock>());
				});

			if (nextSimultaneous)
				StartSimultaneousTurn(game);
			else if (game.NextPlayerIds.Count > 0)
				RequireAction(game, game.NextPlayerIds[0], new List<PlayerPregameData>());
		}

		public void UpdateUserData(Action<ErrorCode?> callback, long gameId, byte[] data, int playerId, bool unknown4, bool unknown5)
		{
			var game = server.GetGame(gameId);
			var error = game == null ? ErrorCode.GameNotFound
				: game.Status != GameStatus.Running || !game.SimultaneousPlayers.Contains(playerId) ? ErrorCode.NotExpected
				: ErrorCode.Ok;
			server.Send(() => callback?.Invoke(error));
			if (error != ErrorCode.Ok)
				return;

			var first = !game.UserData.ContainsKey(playerId);
			game.UserData[playerId] = data.ToArray();
			if (game.IsLocal(playerId))
				server.Send(() => server.ServerConnection.Raise(new UserDataUpdatedRequest { PlayerId = playerId }, gameId));
			if (first && game.SimultaneousPlayers.All(game.UserData.ContainsKey))
				RequireAction(game, game.LocalPlayerId, game.CollectUserData());
		}

		public void GameForfeit(Action<ErrorCode?, bool?> callback, long gameId)
		{
			var game = server.GetGame(gameId);
			if (game == null)
			{
				server.Send(() => callback?.Invoke(ErrorCode.GameNotFound, null));
				return;
			}
			if (!game.Forfeiters.Contains(game.LocalPlayerId))
				game.Forfeiters.Add(game.LocalPlayerId);
			var aborted = game.PlayerIds.All(id => game.AiPlayerIds.Contains(id) || game.Forfeiters.Contains(id));
			if (aborted)
				game.Status = GameStatus.Finished;
			server.Send(() => callback?.Invoke(ErrorCode.Ok, aborted));
		}

		// The local client stops following the game; nothing to do in process.
		public void LeaveGame(long gameId) { }

		// unknown3, unknown4: what the game passes there (null, null) is not used by the stand-in.
		public void GameOver(Action<ErrorCode?, List<PlayerRankingUpdate>, List<KarmaUpdate>> callback, long gameId, List<FinalScore> scores, object unknown3, object unknown4)
		{
			var game = server.GetGame(gameId);
			if (game != null)
			{
				game.FinalScores = scores.ToList();
				game.Status = GameStatus.Finished;
			}
			server.Send(() => callback?.Invoke(game == null ? ErrorCode.GameNotFound : ErrorCode.Ok, new List<PlayerRankingUpdate>(), new List<KarmaUpdate>()));
		}

		internal void SendPresence(HostedGame game)
		{
			var presence = game.PlayerIds.ToDictionary(id => id, id => Presence.Connected);
			server.Send(() => PresenceDidChange?.Invoke(presence));
		}

		// To the local client, if it plays playerId.
		internal void RequireAction(HostedGame game, int playerId, List<PlayerPregameData> userData)
		{
			if (!game.IsLocal(playerId))
				return;
			var request = new ActionRequiredRequest
			{
				GameId = game.GameId,
				State = ByteString.CopyFrom(game.State),
				TurnIndex = game.TurnIndex,
				InvitedBy = game.LocalPlayerId,
				PlayerClock = new GameClock(),
				PauseTime = game.PauseTime,
			};
			request.Players.AddRange(game.Players());
			request.NextPlayerIds.AddRange(game.NextPlayerIds);
			request.UserData.AddRange(userData);
			server.Send(() =>
			{
				if (game.Status != GameStatus.Running)
					return;
				server.ServerConnection.Raise(request, request.GameId);
				if (actionRequiredListener == null)
					CachedRequest = request;
				else
					actionRequiredListener(request.GameId, request.State.ToByteArray(), request.Players.ToList(), request.NextPlayerIds.ToList(), request.TurnIndex,
						request.InvitedBy, request.PlayerClock, request.UserData.ToList(), request.InterruptionData.ToList(), request.PauseTime);
			});
		}

		internal void TimeOut(HostedGame game, int offenderId)
		{
			if (game == null)
				return;
			var state = game.State;
			var players = game.Players();
			var nextPlayerIds = game.NextPlayerIds.ToList();
			var turnIndex = game.TurnIndex;
			var userData = game.CollectUserData();
			server.Send(() =>
			{
				if (game.Status == GameStatus.Running)
					playerTimeoutListener?.Invoke(game.GameId, state, offenderId, players, nextPlayerIds, PlayerTimeoutRequest.Types.PlayerStatus.Active, turnIndex, game.Status, userData);
			});
		}

		void StartSimultaneousTurn(HostedGame game)
		{
			var gameId = game.GameId;
			var state = game.State;
			var turnIndex = game.TurnIndex;
			var participants = game.SimultaneousPlayers.ToList();
			server.Send(() =>
			{
				if (game.Status != GameStatus.Running)
					return;
				server.ServerConnection.Raise(new UserDataUpdateRequiredRequest { TurnIndex = turnIndex }, gameId);
				userDataUpdateRequiredListener?.Invoke(gameId, turnIndex, participants, state);
			});
			foreach (var id in participants.Where(game.AiPlayerIds.Contains))
				TimeOut(game, id);
		}
	}
}
