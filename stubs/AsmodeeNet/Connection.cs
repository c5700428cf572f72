// Stand-in for the Asmodee game-server SDK: the connection (always connected and authenticated), its request
// events, and the general workflow that reports a game's status.
using System;
using com.daysofwonder;
using com.daysofwonder.@async;

namespace AsmodeeNet.Network.ScalableServer
{
	public enum ConnectionState { Disconnected, Connecting, Connected }

	public enum AuthenticationState { Unauthenticated, Authenticate }

	public class ServerConnection
	{
		readonly ScalableServerManager server;

		internal ServerConnection(ScalableServerManager server)
		{
			this.server = server;
		}

		public ConnectionState ConnectionState { get; } = ConnectionState.Connected;

		/// <summary>
		/// Neither event is ever raised in this stub, whereas a real server connection raises them
		/// as it connects and disconnects.
		/// </summary>
		public event Action ConnectedToServer;
		public event Action DisconnectedFromServer;

		// The long is the game id.
		public event Action<ErrorRequest, long> ErrorRequestReceived;
		public event Action<ActionCommitedRequest, long> ActionCommitedRequestReceived;
		public event Action<ActionRequiredRequest, long> ActionRequiredRequestReceived;
		public event Action<UserDataUpdatedRequest, long> UserDataUpdatedRequestReceived;
		public event Action<UserDataUpdateRequiredRequest, long> UserDataUpdateRequiredRequestReceived;
		public event Action<GameStateUpdatedRequest, long> GameStateUpdatedRequestReceived;

		// Joining a live game's room: the server answers with who is there.
		public void SendResumeSyncGameRequest(long gameId)
		{
			var game = server.GetGame(gameId);
			if (game != null)
				server.GameWorkflow.SendPresence(game);
		}

		/// <summary>
		/// Does nothing in this stub, whereas the real call asks the server to leave the game's
		/// room.
		/// </summary>
		public void SendLeaveSyncGameRequest(long gameId) { }

		internal void Raise(ActionCommitedRequest request, long gameId) => ActionCommitedRequestReceived?.Invoke(request, gameId);
		internal void Raise(ActionRequiredRequest request, long gameId) => ActionRequiredRequestReceived?.Invoke(request, gameId);
		internal void Raise(UserDataUpdatedRequest request, long gameId) => UserDataUpdatedRequestReceived?.Invoke(request, gameId);
		internal void Raise(UserDataUpdateRequiredRequest request, long gameId) => UserDataUpdateRequiredRequestReceived?.Invoke(request, gameId);
		internal void Raise(GameStateUpdatedRequest request, long gameId) => GameStateUpdatedRequestReceived?.Invoke(request, gameId);
	}

	public class AuthenticationWorkflow
	{
		public AuthenticationState AuthenticationState { get; } = AuthenticationState.Authenticate;

		public event Action Authenticated;
	}

	public class GeneralWorkflow
	{
		readonly ScalableServerManager server;

		internal GeneralWorkflow(ScalableServerManager server)
		{
			this.server = server;
		}

		public void GetGameInformation(Action<ErrorCode?, StatusReport> callback, long gameId)
		{
			var game = server.GetGame(gameId);
			var report = game?.Report();
			server.Send(() => callback(game == null ? ErrorCode.GameNotFound : ErrorCode.Ok, report));
		}
	}
}
