/*
 * Holds the state of one match and the data it starts from. Configure must run first: it stores
 * the init data and seeds both random generators from the GameID. The Is* flags read their options
 * from that init data. ListUtil.random and Random are one shared instance, so list helpers draw
 * from the match's sequence. Players are rebuilt on each read from the PlayerEntity children of
 * the Playmat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using Utils;

namespace Canis
{
	/// <summary>A game being played: its entities, players, randomness and init data.</summary>
	public partial class Match
	{
		/// <summary>
		/// Null until Configure runs, and the Is* flags read it without a check.
		/// </summary>
		public MatchInitData matchInitData;
		public Entity Playmat { get; set; }
		public Dictionary<EntityID, Entity> Entities { get; } = new Dictionary<EntityID, Entity>();
		public Random Random { get; private set; }
		public Random SelectionRandom { get; private set; }
		public GameID GameID { get; private set; }
		public AccountID ActiveAccountID { get; set; }
		public SerializedGameState InitialState { get; private set; }
		public List<PlayerInfoSaveData> InitialPlayers { get; private set; }

		/// <summary>
		/// The option must equal "True" exactly: a missing option or "true" in lower case gives
		/// false.
		/// </summary>
		public bool IsTutorial => matchInitData.ValueForOption("Tutorial", "false") == "True";
		public bool IsCampaign => matchInitData.ValueForOption("Campaign", "false") == "True";
		public bool IsLive => matchInitData.ValueForOption("Live", "false") == "True";

		/// <summary>The players in the order they were seated.</summary>
		public IList<PlayerEntity> Players => Playmat == null ? new List<PlayerEntity>() : Playmat.Children.OfType<PlayerEntity>().ToList();

		/// <summary>
		/// Calling Configure again with the same GameID restarts both generators at the same point,
		/// so the draws repeat.
		/// </summary>
		public virtual void Configure(MatchInitData mid)
		{
			matchInitData = mid;
			GameID = mid.GameID;
			// Folds the upper 32 bits into the lower ones and keeps the low 32 bits. For example,
			// _ID 0x1_0000_0002 gives 0x1_0000_0002 ^ 1 = 0x1_0000_0003, which becomes 3.
			seed = (int)(mid.GameID._ID ^ (mid.GameID._ID >> 32));
			ListUtil.random = Random = new Random(seed);
			// Uses a separate stream (seed + 1), so draws for selections do not shift the sequence
			// that Random yields.
			SelectionRandom = new Random(seed + 1);
		}

		/// <summary>
		/// Kept so that ReseedRandom can restart from it; it stays 0 until Configure sets it.
		/// </summary>
		int seed;

		/// <summary>Restarts Random from the GameID and the replies so far before an AI player decides: a reload replays the saved replies without asking the AI, and its AI then draws as the saved game's did.</summary>
		internal void ReseedRandom() => ListUtil.random = Random = new Random(seed + responsesReceived);

		/// <summary>
		/// The base class registers nothing; the Players list comes only from the Playmat's
		/// children.
		/// </summary>
		public virtual void AddPlayer(PlayerEntity player) { }

		/// <summary>
		/// Gives the first player with an equal AccountID, or null when none matches or there is no
		/// Playmat.
		/// </summary>
		public virtual PlayerEntity GetPlayerEntity(AccountID accountID) => Players.FirstOrDefault(p => p.AccountID == accountID);

		/// <summary>
		/// Throws when the index is out of range of Players, and returns null when the player is
		/// not a T.
		/// </summary>
		public virtual T GetPlayerByIndex<T>(int index) where T : class => Players[index] as T;

		public virtual Entity CreateEntity(SerializedEntity se, Match m, Entity parent) => new Entity(se, m, parent);

		/// <summary>
		/// Keeps the given objects as they are, so later changes made through the caller's
		/// references show up here.
		/// </summary>
		public void SaveInitialState(AccountID activeAccount, SerializedGameState state, List<PlayerInfoSaveData> players)
		{
			ActiveAccountID = activeAccount;
			InitialState = state;
			InitialPlayers = players;
		}
	}

	[Serializable]
	public class MatchInitData
	{
		public GameID GameID;
		public Dictionary<string, string> options = new Dictionary<string, string>();
		public SerializedGameState gameState;

		public MatchInitData(GameID gameID) { GameID = gameID; }

		public MatchInitData(MatchInitData other)
		{
			GameID = other.GameID;
			// The options dictionary is copied so the two objects can change their options apart;
			// gameState stays shared.
			options = new Dictionary<string, string>(other.options);
			gameState = other.gameState;
		}

		public string ValueForOption(string key, string defaultValue) => options.TryGetValue(key, out var v) ? v : defaultValue;
	}

	[Serializable]
	public class PlayerMatchInitData
	{
		public bool isHuman;
		public AccountID accountID;
		public string name;
		public int aiLevel;
		public IDictionary<string, string> metadata = new Dictionary<string, string>();

		/// <summary>
		/// The AI form: isHuman stays false.
		/// </summary>
		public PlayerMatchInitData(int aiLevel, AccountID accountID, string name)
		{
			this.aiLevel = aiLevel;
			this.accountID = accountID;
			this.name = name;
		}

		/// <summary>
		/// A human with no account.
		/// </summary>
		public PlayerMatchInitData(string name) : this(name, null) { }

		public PlayerMatchInitData(string name, AccountID accountID)
		{
			isHuman = true;
			this.name = name;
			this.accountID = accountID;
		}

		public PlayerMatchInitData(PlayerMatchInitData other)
		{
			isHuman = other.isHuman;
			accountID = other.accountID;
			name = other.name;
			aiLevel = other.aiLevel;
			// metadata gets a new Dictionary, so the copy does not share entries with the source.
			metadata = new Dictionary<string, string>(other.metadata);
		}
	}

	public class PlayerInfoSaveData
	{
		public AccountID AccountID { get; set; }
		public string ScreenName { get; set; }
		public bool IsHuman { get; set; }
		public int AILevel { get; set; }
	}

	/// <summary>The whole entity tree of a match and the accounts playing it.</summary>
	public class SerializedGameState
	{
		public SerializedEntity Entities;
		public List<AccountID> Accounts;
	}
}
