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
}
