// Stand-in for the Asmodee game-server SDK: the data the server exchanges with the game (plain classes shaped like
// the SDK's protobuf messages, with ByteString and RepeatedField). Only the members AsmodeeMatch uses.
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace com.daysofwonder
{
	public enum ErrorCode { Ok, GameNotFound, WrongTurnIndex, NotExpected }

	public enum GameStatus { Running, Finished }

	public class Player
	{
		public int Id { get; set; }
	}

	// One player's data for a simultaneous turn (the game puts a SimultanousGameStateAction in it).
	public class PlayerPregameData
	{
		public int PlayerId { get; set; }
		public ByteString Data { get; set; } = ByteString.Empty;
	}

	public class FinalScore
	{
		public int PlayerId { get; set; }
		public int GameRank { get; set; }
		public int GameScore { get; set; }
	}

	public class GameClock { }

	public class PlayerRankingUpdate { }

	public class KarmaUpdate { }

	public class StatusReport
	{
		public static class Types
		{
			public class PlayerClock { }
		}

		public GameStatus Status { get; set; }
		public long GameId { get; set; }
		public int TurnIndex { get; set; }
		public ByteString Data { get; set; } = ByteString.Empty;
		// Whose turn it is, and which player's client acts on it (merges a simultaneous turn, plays the AI).
		public int TurnId { get; set; }
		public int ActivePlayer { get; set; }
		public RepeatedField<Player> Players { get; } = new RepeatedField<Player>();
		public RepeatedField<PlayerPregameData> UserData { get; } = new RepeatedField<PlayerPregameData>();
		public RepeatedField<int> PlayerUserDataRequired { get; } = new RepeatedField<int>();
		public RepeatedField<int> PlayerUserDataUpdated { get; } = new RepeatedField<int>();
		public RepeatedField<int> Forfeiters { get; } = new RepeatedField<int>();
	}
}
