/*
 * Defines SimultanousGameStateAction, a protocol buffer message holding a turn index as field 1
 * and a repeated list of game action strings as field 2. It provides copying, equality, hashing,
 * size calculation, writing and parsing on the Google.Protobuf runtime. WriteTo, CalculateSize and
 * the stream MergeFrom must stay in step, because each relies on the same field tags and the same
 * rule of omitting a zero turn index.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace IronCanis.networking.protobuf {
  #region Messages
  public sealed class SimultanousGameStateAction : pb::IMessage<SimultanousGameStateAction> {
      private static readonly pb::MessageParser<SimultanousGameStateAction> _parser = new pb::MessageParser<SimultanousGameStateAction>(() => new SimultanousGameStateAction());
      private pb::UnknownFieldSet _unknownFields;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<SimultanousGameStateAction> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Entry 4, the fifth, in the descriptor's message types, so this index must match the
        // message's position in that descriptor.
        get { return global::IronCanis.networking.protobuf.IronProtobufReflection.Descriptor.MessageTypes[4]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SimultanousGameStateAction() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SimultanousGameStateAction(SimultanousGameStateAction other) : this() {
        turnIndex_ = other.turnIndex_;
        // Clones the repeated field and unknown fields so the copy does not share their lists with
        // the original.
        gameActions_ = other.gameActions_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SimultanousGameStateAction Clone() {
        return new SimultanousGameStateAction(this);
      }

      public const int TurnIndexFieldNumber = 1;
      private int turnIndex_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int TurnIndex {
        get { return turnIndex_; }
        set {
          turnIndex_ = value;
        }
      }

      public const int GameActionsFieldNumber = 2;
      private static readonly pb::FieldCodec<string> _repeated_gameActions_codec
          = pb::FieldCodec.ForString(18);
      private readonly pbc::RepeatedField<string> gameActions_ = new pbc::RepeatedField<string>();
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public pbc::RepeatedField<string> GameActions {
        get { return gameActions_; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as SimultanousGameStateAction);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(SimultanousGameStateAction other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Compares turn index, action lists and unknown fields in turn, and any difference returns
        // false.
        if (TurnIndex != other.TurnIndex) return false;
        if(!gameActions_.Equals(other.gameActions_)) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        int hash = 1;
        // A zero TurnIndex is not mixed in, matching how WriteTo omits it.
        if (TurnIndex != 0) hash ^= TurnIndex.GetHashCode();
        hash ^= gameActions_.GetHashCode();
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // A zero TurnIndex is not written, and a reader then sees the default 0 anyway; tag 8 is
        // field 1 shifted left three bits plus wire type 0 for a varint.
        if (TurnIndex != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(TurnIndex);
        }
        gameActions_.WriteTo(output, _repeated_gameActions_codec);
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (TurnIndex != 0) {
          // One tag byte plus the varint length: for example, TurnIndex 300 needs two varint
          // bytes, so 3 bytes in total.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(TurnIndex);
        }
        size += gameActions_.CalculateSize(_repeated_gameActions_codec);
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(SimultanousGameStateAction other) {
        if (other == null) {
          return;
        }
        // Only a nonzero TurnIndex overwrites, so merging a message whose turn is 0 keeps the
        // current value.
        if (other.TurnIndex != 0) {
          TurnIndex = other.TurnIndex;
        }
        // Actions are appended rather than replaced, so merging ["a"] into ["b"] gives ["b", "a"].
        gameActions_.Add(other.gameActions_);
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // ReadTag returns 0 at the end of the input, which ends the loop.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unrecognised tags are stored rather than dropped, so WriteTo emits them again.
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              TurnIndex = input.ReadInt32();
              break;
            }
            case 18: {
              gameActions_.AddEntriesFrom(input, _repeated_gameActions_codec);
              break;
            }
          }
        }
      }

  }
  #endregion
}
#endregion Designer generated code
