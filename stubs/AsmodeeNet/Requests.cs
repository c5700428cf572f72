// Stand-in for the Asmodee game-server SDK: the requests the server sends, raised as ServerConnection events.
// Only the members AsmodeeMatch uses.
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace com.daysofwonder.@async
{
	public class ActionRequiredRequest
	{
		public long GameId { get; set; }
		public ByteString State { get; set; } = ByteString.Empty;
		public RepeatedField<Player> Players { get; } = new RepeatedField<Player>();
		public RepeatedField<int> NextPlayerIds { get; } = new RepeatedField<int>();
		public int TurnIndex { get; set; }
		public int InvitedBy { get; set; }
		public GameClock PlayerClock { get; set; }
		public RepeatedField<PlayerPregameData> UserData { get; } = new RepeatedField<PlayerPregameData>();
		public RepeatedField<PlayerPregameData> InterruptionData { get; } = new RepeatedField<PlayerPregameData>();
		public int PauseTime { get; set; }
	}

	public class PlayerTimeoutRequest
	{
		public static class Types
		{
			public enum PlayerStatus { Active }
		}
	}

	public class ErrorRequest
	{
		public ErrorCode Code { get; set; }
		public string Msg { get; set; } = "";
	}

	public class ActionCommitedRequest
	{
		public int TurnIndex { get; set; }
	}

	public class UserDataUpdateRequiredRequest
	{
		public int TurnIndex { get; set; }
	}

	public class GameStateUpdatedRequest
	{
		public int TurnIndex { get; set; }
	}

	public class UserDataUpdatedRequest
	{
		public int PlayerId { get; set; }
	}
}
