using Canis.attributes;
using Networking.shared.messages;

namespace Canis.messages.sequence
{
	/// <summary>A game message dispatched to a player, within an optional named sequence.</summary>
	public class SequenceMessage : DWDEvent
	{
		public readonly string Sequence;
		public readonly GameMessage Message;

		public SequenceMessage(string sequence, GameMessage message)
		{
			Sequence = sequence;
			Message = message;
		}
	}

	/// <summary>Sent by SequenceHelper.Start(): the messages up to the SequenceEnd of the same name belong to this sequence.</summary>
	public class SequenceStart : GameMessage
	{
		public string Sequence;
		public SerializableAttributes Attributes;
	}

	/// <summary>Sent by SequenceHelper.Stop().</summary>
	public class SequenceEnd : GameMessage
	{
		public string Sequence;
	}
}
