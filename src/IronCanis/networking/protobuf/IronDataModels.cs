/*
 * Defines two protobuf messages used over the network: a game configuration (player count, AI and
 * human player lists, an expansion value, rule toggles, creator id) and a game state that holds an
 * optional configuration alongside a game id, version counters, lists of action strings and an
 * int-to-int map of seen actions. Each class follows the Google.Protobuf message contract. The
 * static parser creates an empty instance, and MergeFrom(CodedInputStream) fills it by switching
 * on wire tags. WriteTo and CalculateSize walk the same fields in field-number order, skipping
 * scalars left at their default. Tags the class does not recognize are kept in _unknownFields and
 * written back out after the known fields, so re-serializing a message does not drop them.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace IronCanis.networking.protobuf {

  #region Messages
  /// <summary>
  /// Settings of one game. Every scalar defaults to zero, false or None, and a field at its default
  /// is neither written, merged nor hashed, so on the wire an explicit default cannot be told apart
  /// from an unset field.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class IronGameConfiguration : pb::IMessage<IronGameConfiguration>
      , pb::IMessage
      , global::System.IEquatable<IronGameConfiguration>
      , pb::IDeepCloneable<IronGameConfiguration>
  {
    /// <summary>
    /// Shared by all callers; its factory returns a fresh empty instance, which the library then
    /// fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<IronGameConfiguration> _parser = new pb::MessageParser<IronGameConfiguration>(() => new IronGameConfiguration());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; every method that uses it checks
    /// for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IronGameConfiguration> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Selects this message's descriptor by position 2 in the message list of the file descriptor
      // held by IronProtobufReflection; the position, not the name, does the lookup.
      get { return global::IronCanis.networking.protobuf.IronProtobufReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IronGameConfiguration() {
    }

    /// <summary>
    /// Scalars and the enum are copied by value, while both player lists go through Clone, so
    /// adding to or removing from the copy's lists leaves the source lists untouched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IronGameConfiguration(IronGameConfiguration other) : this() {
      totalPlayers_ = other.totalPlayers_;
      aiPlayers_ = other.aiPlayers_.Clone();
      expansionFlags_ = other.expansionFlags_;
      tidesOfBattle_ = other.tidesOfBattle_;
      isFriendGame_ = other.isFriendGame_;
      isHouseSelectionEnabled_ = other.isHouseSelectionEnabled_;
      humanPlayers_ = other.humanPlayers_.Clone();
      createdBy_ = other.createdBy_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IronGameConfiguration Clone() {
      return new IronGameConfiguration(this);
    }

    /// <summary>Field number for the "total_players" field.</summary>
    public const int TotalPlayersFieldNumber = 1;
    /// <summary>
    /// Written as a varint under tag 8 (field 1 shifted left by 3, wire type 0); a value of 0 is
    /// skipped entirely.
    /// </summary>
    private int totalPlayers_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalPlayers {
      get { return totalPlayers_; }
      set {
        totalPlayers_ = value;
      }
    }

    /// <summary>Field number for the "ai_players" field.</summary>
    public const int AiPlayersFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 shifted left by 3 (16) plus wire type 2 (length-delimited); each AI player
    /// is written as its own tagged, length-prefixed entry, and list order is kept.
    /// </summary>
    private static readonly pb::FieldCodec<global::IronCanis.networking.protobuf.IronAIPlayer> _repeated_aiPlayers_codec
        = pb::FieldCodec.ForMessage(18, global::IronCanis.networking.protobuf.IronAIPlayer.Parser);
    private readonly pbc::RepeatedField<global::IronCanis.networking.protobuf.IronAIPlayer> aiPlayers_ = new pbc::RepeatedField<global::IronCanis.networking.protobuf.IronAIPlayer>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::IronCanis.networking.protobuf.IronAIPlayer> AiPlayers {
      get { return aiPlayers_; }
    }

    /// <summary>Field number for the "expansion_flags" field.</summary>
    public const int ExpansionFlagsFieldNumber = 3;
    /// <summary>
    /// Holds a single Expansions value. Because ReadEnum's result is cast straight to the enum, a
    /// number outside the declared members is stored as-is rather than rejected.
    /// </summary>
    private global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions expansionFlags_ = global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions ExpansionFlags {
      get { return expansionFlags_; }
      set {
        expansionFlags_ = value;
      }
    }

    /// <summary>Field number for the "tides_of_battle" field.</summary>
    public const int TidesOfBattleFieldNumber = 4;
    private bool tidesOfBattle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TidesOfBattle {
      get { return tidesOfBattle_; }
      set {
        tidesOfBattle_ = value;
      }
    }

    /// <summary>Field number for the "is_friend_game" field.</summary>
    public const int IsFriendGameFieldNumber = 5;
    private bool isFriendGame_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsFriendGame {
      get { return isFriendGame_; }
      set {
        isFriendGame_ = value;
      }
    }

    /// <summary>Field number for the "is_house_selection_enabled" field.</summary>
    public const int IsHouseSelectionEnabledFieldNumber = 6;
    private bool isHouseSelectionEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsHouseSelectionEnabled {
      get { return isHouseSelectionEnabled_; }
      set {
        isHouseSelectionEnabled_ = value;
      }
    }

    /// <summary>Field number for the "human_players" field.</summary>
    public const int HumanPlayersFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 shifted left by 3 (56) plus wire type 2; encoded like the AI player list.
    /// </summary>
    private static readonly pb::FieldCodec<global::IronCanis.networking.protobuf.IronHumanPlayer> _repeated_humanPlayers_codec
        = pb::FieldCodec.ForMessage(58, global::IronCanis.networking.protobuf.IronHumanPlayer.Parser);
    private readonly pbc::RepeatedField<global::IronCanis.networking.protobuf.IronHumanPlayer> humanPlayers_ = new pbc::RepeatedField<global::IronCanis.networking.protobuf.IronHumanPlayer>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::IronCanis.networking.protobuf.IronHumanPlayer> HumanPlayers {
      get { return humanPlayers_; }
    }

    /// <summary>Field number for the "created_by" field.</summary>
    public const int CreatedByFieldNumber = 8;
    /// <summary>
    /// Written as an int64 varint under tag 64 (field 8, wire type 0).
    /// </summary>
    private long createdBy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreatedBy {
      get { return createdBy_; }
      set {
        createdBy_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IronGameConfiguration);
    }

    /// <summary>
    /// Short-circuits on null and on the same instance, then compares fields in field order; the
    /// lists compare element by element, and the unknown fields use static object.Equals, so two
    /// null sets count as equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IronGameConfiguration other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TotalPlayers != other.TotalPlayers) return false;
      if(!aiPlayers_.Equals(other.aiPlayers_)) return false;
      if (ExpansionFlags != other.ExpansionFlags) return false;
      if (TidesOfBattle != other.TidesOfBattle) return false;
      if (IsFriendGame != other.IsFriendGame) return false;
      if (IsHouseSelectionEnabled != other.IsHouseSelectionEnabled) return false;
      if(!humanPlayers_.Equals(other.humanPlayers_)) return false;
      if (CreatedBy != other.CreatedBy) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each non-default scalar, both list hashes and the
    /// unknown fields if present. Skipping defaults matches Equals, which treats a default the same
    /// as an unset field, so equal messages hash alike.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (TotalPlayers != 0) hash ^= TotalPlayers.GetHashCode();
      hash ^= aiPlayers_.GetHashCode();
      if (ExpansionFlags != global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions.None) hash ^= ExpansionFlags.GetHashCode();
      if (TidesOfBattle != false) hash ^= TidesOfBattle.GetHashCode();
      if (IsFriendGame != false) hash ^= IsFriendGame.GetHashCode();
      if (IsHouseSelectionEnabled != false) hash ^= IsHouseSelectionEnabled.GetHashCode();
      hash ^= humanPlayers_.GetHashCode();
      if (CreatedBy != 0L) hash ^= CreatedBy.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives the JSON diagnostic form, which the DebuggerDisplay attribute on the class also
      // shows.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits each field as tag then value in field-number order. For example, TotalPlayers = 4
    /// becomes the two bytes 8 and 4, while false booleans, a None expansion, zero numbers and
    /// empty lists add no bytes. Any unknown fields are appended last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TotalPlayers != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TotalPlayers);
      }
      aiPlayers_.WriteTo(output, _repeated_aiPlayers_codec);
      if (ExpansionFlags != global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions.None) {
        output.WriteRawTag(24);
        output.WriteEnum((int) ExpansionFlags);
      }
      if (TidesOfBattle != false) {
        output.WriteRawTag(32);
        output.WriteBool(TidesOfBattle);
      }
      if (IsFriendGame != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsFriendGame);
      }
      if (IsHouseSelectionEnabled != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsHouseSelectionEnabled);
      }
      humanPlayers_.WriteTo(output, _repeated_humanPlayers_codec);
      if (CreatedBy != 0L) {
        output.WriteRawTag(64);
        output.WriteInt64(CreatedBy);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must agree byte for byte with WriteTo, since callers size buffers and length prefixes from
    /// it. Each tag here fits in one byte, hence the leading 1. A true bool is one value byte,
    /// giving 1 + 1. A negative TotalPlayers costs 1 + 10 because int32 varints sign-extend to ten
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TotalPlayers != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalPlayers);
      }
      size += aiPlayers_.CalculateSize(_repeated_aiPlayers_codec);
      if (ExpansionFlags != global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ExpansionFlags);
      }
      if (TidesOfBattle != false) {
        size += 1 + 1;
      }
      if (IsFriendGame != false) {
        size += 1 + 1;
      }
      if (IsHouseSelectionEnabled != false) {
        size += 1 + 1;
      }
      size += humanPlayers_.CalculateSize(_repeated_humanPlayers_codec);
      if (CreatedBy != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreatedBy);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays another configuration onto this one. A null argument is ignored, and non-default
    /// scalars overwrite. Both player lists are appended, not replaced: merging 1 AI player into a
    /// message holding 2 leaves 3. A default in other never clears a value already set here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(IronGameConfiguration other) {
      if (other == null) {
        return;
      }
      if (other.TotalPlayers != 0) {
        TotalPlayers = other.TotalPlayers;
      }
      aiPlayers_.Add(other.aiPlayers_);
      if (other.ExpansionFlags != global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions.None) {
        ExpansionFlags = other.ExpansionFlags;
      }
      if (other.TidesOfBattle != false) {
        TidesOfBattle = other.TidesOfBattle;
      }
      if (other.IsFriendGame != false) {
        IsFriendGame = other.IsFriendGame;
      }
      if (other.IsHouseSelectionEnabled != false) {
        IsHouseSelectionEnabled = other.IsHouseSelectionEnabled;
      }
      humanPlayers_.Add(other.humanPlayers_);
      if (other.CreatedBy != 0L) {
        CreatedBy = other.CreatedBy;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at end of input. A scalar seen twice keeps its last
    /// value, and each list entry is appended as it arrives. Any other tag is parsed and stored as
    /// an unknown field. The enum case writes the backing field directly, which matches the setter
    /// because the setter does nothing else.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            TotalPlayers = input.ReadInt32();
            break;
          }
          case 18: {
            aiPlayers_.AddEntriesFrom(input, _repeated_aiPlayers_codec);
            break;
          }
          case 24: {
            expansionFlags_ = (global::IronCanis.networking.protobuf.IronGameConfiguration.Types.Expansions) input.ReadEnum();
            break;
          }
          case 32: {
            TidesOfBattle = input.ReadBool();
            break;
          }
          case 40: {
            IsFriendGame = input.ReadBool();
            break;
          }
          case 48: {
            IsHouseSelectionEnabled = input.ReadBool();
            break;
          }
          case 58: {
            humanPlayers_.AddEntriesFrom(input, _repeated_humanPlayers_codec);
            break;
          }
          case 64: {
            CreatedBy = input.ReadInt64();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the IronGameConfiguration message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// None (0) is the default and is never written. The OriginalName attributes keep the schema
      /// spellings that reflection and JSON formatting use.
      /// </summary>
      public enum Expansions {
        [pbr::OriginalName("NONE")] None = 0,
        [pbr::OriginalName("DANCE_WITH_DRAGONS")] DanceWithDragons = 1,
        [pbr::OriginalName("A_FEAST_FOR_CROWS")] AFeastForCrows = 2,
      }

    }
    #endregion

  }

  /// <summary>
  /// Snapshot of one game: id, version, the player that produced it, ordered action strings, a map
  /// of seen actions, an optional nested configuration, alliance actions and an alliance version.
  /// The parser, unknown fields and defaults work the same way as in IronGameConfiguration.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class IronGameState : pb::IMessage<IronGameState>
      , pb::IMessage
      , global::System.IEquatable<IronGameState>
      , pb::IDeepCloneable<IronGameState>
  {
    private static readonly pb::MessageParser<IronGameState> _parser = new pb::MessageParser<IronGameState>(() => new IronGameState());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IronGameState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 3 in the same file descriptor's message list selects this message's descriptor.
      get { return global::IronCanis.networking.protobuf.IronProtobufReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IronGameState() {
    }

    /// <summary>
    /// The lists and the map are copied through Clone. The configuration is cloned only when
    /// present, so a source without one yields a copy whose configuration is still null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IronGameState(IronGameState other) : this() {
      gameId_ = other.gameId_;
      version_ = other.version_;
      generatedByPlayerId_ = other.generatedByPlayerId_;
      gameActions_ = other.gameActions_.Clone();
      seenActions_ = other.seenActions_.Clone();
      nextSimultaneous_ = other.nextSimultaneous_;
      configuration_ = other.configuration_ != null ? other.configuration_.Clone() : null;
      allianceActions_ = other.allianceActions_.Clone();
      allianceStateVersion_ = other.allianceStateVersion_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IronGameState Clone() {
      return new IronGameState(this);
    }

    /// <summary>Field number for the "game_id" field.</summary>
    public const int GameIdFieldNumber = 1;
    /// <summary>
    /// Int64 under tag 8 (field 1, varint); 0 is not written.
    /// </summary>
    private long gameId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long GameId {
      get { return gameId_; }
      set {
        gameId_ = value;
      }
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 2;
    /// <summary>
    /// Int32 under tag 16 (field 2, varint). It is set only from input or callers and is not
    /// changed by anything in this class.
    /// </summary>
    private int version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "generated_by_player_id" field.</summary>
    public const int GeneratedByPlayerIdFieldNumber = 3;
    private int generatedByPlayerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GeneratedByPlayerId {
      get { return generatedByPlayerId_; }
      set {
        generatedByPlayerId_ = value;
      }
    }

    /// <summary>Field number for the "game_actions" field.</summary>
    public const int GameActionsFieldNumber = 4;
    /// <summary>
    /// Tag 34 is field 4 shifted left by 3 (32) plus wire type 2; each action string is its own
    /// length-prefixed entry, read back in the same order.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_gameActions_codec
        = pb::FieldCodec.ForString(34);
    private readonly pbc::RepeatedField<string> gameActions_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> GameActions {
      get { return gameActions_; }
    }

    /// <summary>Field number for the "seen_actions" field.</summary>
    public const int SeenActionsFieldNumber = 5;
    /// <summary>
    /// Each map pair travels as a nested entry under tag 42 (field 5, length-delimited), whose key
    /// uses tag 8 (entry field 1, varint) and whose value uses tag 16 (entry field 2, varint).
    /// </summary>
    private static readonly pbc::MapField<int, int>.Codec _map_seenActions_codec
        = new pbc::MapField<int, int>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForInt32(16), 42);
    private readonly pbc::MapField<int, int> seenActions_ = new pbc::MapField<int, int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, int> SeenActions {
      get { return seenActions_; }
    }

    /// <summary>Field number for the "next_simultaneous" field.</summary>
    public const int NextSimultaneousFieldNumber = 6;
    /// <summary>
    /// Bool under tag 48 (field 6, varint); only true is written.
    /// </summary>
    private bool nextSimultaneous_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NextSimultaneous {
      get { return nextSimultaneous_; }
      set {
        nextSimultaneous_ = value;
      }
    }

    /// <summary>Field number for the "configuration" field.</summary>
    public const int ConfigurationFieldNumber = 7;
    /// <summary>
    /// Null means absent. Unlike the scalars, a non-null configuration is written even when all its
    /// fields are default, appearing as tag 58 with a zero length, so null and empty survive a
    /// round trip as different states.
    /// </summary>
    private global::IronCanis.networking.protobuf.IronGameConfiguration configuration_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IronCanis.networking.protobuf.IronGameConfiguration Configuration {
      get { return configuration_; }
      set {
        configuration_ = value;
      }
    }

    /// <summary>Field number for the "alliance_actions" field.</summary>
    public const int AllianceActionsFieldNumber = 8;
    /// <summary>
    /// Tag 66 is field 8 shifted left by 3 (64) plus wire type 2; the strings are encoded like
    /// GameActions.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_allianceActions_codec
        = pb::FieldCodec.ForString(66);
    private readonly pbc::RepeatedField<string> allianceActions_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> AllianceActions {
      get { return allianceActions_; }
    }

    /// <summary>Field number for the "alliance_state_version" field.</summary>
    public const int AllianceStateVersionFieldNumber = 9;
    /// <summary>
    /// Int32 under tag 72 (field 9, varint).
    /// </summary>
    private int allianceStateVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AllianceStateVersion {
      get { return allianceStateVersion_; }
      set {
        allianceStateVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IronGameState);
    }

    /// <summary>
    /// Configuration is compared through object.Equals, which returns false when only one side is
    /// null and otherwise calls IronGameConfiguration.Equals. A missing configuration therefore
    /// differs from an empty one, and the map compares by its entries.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IronGameState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (GameId != other.GameId) return false;
      if (Version != other.Version) return false;
      if (GeneratedByPlayerId != other.GeneratedByPlayerId) return false;
      if(!gameActions_.Equals(other.gameActions_)) return false;
      if (!SeenActions.Equals(other.SeenActions)) return false;
      if (NextSimultaneous != other.NextSimultaneous) return false;
      if (!object.Equals(Configuration, other.Configuration)) return false;
      if(!allianceActions_.Equals(other.allianceActions_)) return false;
      if (AllianceStateVersion != other.AllianceStateVersion) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Mixes in the configuration's hash only when it is non-null, matching Equals; the lists and
    /// the map always contribute.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (GameId != 0L) hash ^= GameId.GetHashCode();
      if (Version != 0) hash ^= Version.GetHashCode();
      if (GeneratedByPlayerId != 0) hash ^= GeneratedByPlayerId.GetHashCode();
      hash ^= gameActions_.GetHashCode();
      hash ^= SeenActions.GetHashCode();
      if (NextSimultaneous != false) hash ^= NextSimultaneous.GetHashCode();
      if (configuration_ != null) hash ^= Configuration.GetHashCode();
      hash ^= allianceActions_.GetHashCode();
      if (AllianceStateVersion != 0) hash ^= AllianceStateVersion.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Keeps field-number order: the action strings come before the map entries, followed by the
    /// bool. The configuration goes out through WriteMessage as a length prefix followed by its own
    /// WriteTo bytes, so its CalculateSize must match what it writes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (GameId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(GameId);
      }
      if (Version != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Version);
      }
      if (GeneratedByPlayerId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(GeneratedByPlayerId);
      }
      gameActions_.WriteTo(output, _repeated_gameActions_codec);
      seenActions_.WriteTo(output, _map_seenActions_codec);
      if (NextSimultaneous != false) {
        output.WriteRawTag(48);
        output.WriteBool(NextSimultaneous);
      }
      if (configuration_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Configuration);
      }
      allianceActions_.WriteTo(output, _repeated_allianceActions_codec);
      if (AllianceStateVersion != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(AllianceStateVersion);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// ComputeMessageSize counts the nested configuration's length prefix plus its body; the extra
    /// 1 is the single-byte tag 58.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (GameId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(GameId);
      }
      if (Version != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version);
      }
      if (GeneratedByPlayerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GeneratedByPlayerId);
      }
      size += gameActions_.CalculateSize(_repeated_gameActions_codec);
      size += seenActions_.CalculateSize(_map_seenActions_codec);
      if (NextSimultaneous != false) {
        size += 1 + 1;
      }
      if (configuration_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Configuration);
      }
      size += allianceActions_.CalculateSize(_repeated_allianceActions_codec);
      if (AllianceStateVersion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AllianceStateVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Non-default scalars overwrite, and the action lists append. The configuration is merged
    /// recursively instead of being replaced: an empty one is created here if needed, then other's
    /// fields are laid over it. If both sides hold 2 human players, the result holds 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(IronGameState other) {
      if (other == null) {
        return;
      }
      if (other.GameId != 0L) {
        GameId = other.GameId;
      }
      if (other.Version != 0) {
        Version = other.Version;
      }
      if (other.GeneratedByPlayerId != 0) {
        GeneratedByPlayerId = other.GeneratedByPlayerId;
      }
      gameActions_.Add(other.gameActions_);
      seenActions_.Add(other.seenActions_);
      if (other.NextSimultaneous != false) {
        NextSimultaneous = other.NextSimultaneous;
      }
      if (other.configuration_ != null) {
        if (configuration_ == null) {
          Configuration = new global::IronCanis.networking.protobuf.IronGameConfiguration();
        }
        Configuration.MergeFrom(other.Configuration);
      }
      allianceActions_.Add(other.allianceActions_);
      if (other.AllianceStateVersion != 0) {
        AllianceStateVersion = other.AllianceStateVersion;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Same loop as the configuration reader. Tag 58 reads into the existing configuration rather
    /// than a new one, so two configuration entries in one stream combine, with their lists
    /// appended and their later scalars winning.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            GameId = input.ReadInt64();
            break;
          }
          case 16: {
            Version = input.ReadInt32();
            break;
          }
          case 24: {
            GeneratedByPlayerId = input.ReadInt32();
            break;
          }
          case 34: {
            gameActions_.AddEntriesFrom(input, _repeated_gameActions_codec);
            break;
          }
          case 42: {
            seenActions_.AddEntriesFrom(input, _map_seenActions_codec);
            break;
          }
          case 48: {
            NextSimultaneous = input.ReadBool();
            break;
          }
          case 58: {
            if (configuration_ == null) {
              Configuration = new global::IronCanis.networking.protobuf.IronGameConfiguration();
            }
            input.ReadMessage(Configuration);
            break;
          }
          case 66: {
            allianceActions_.AddEntriesFrom(input, _repeated_allianceActions_codec);
            break;
          }
          case 72: {
            AllianceStateVersion = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
