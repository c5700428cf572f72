using Canis.entities;
using Canis.messages.sequence;

namespace Canis.actions
{
	/// <summary>Groups what happens between Start() and Stop() for the clients: each sends the players (or the one given) a message naming the sequence, Start's with the attributes set on the helper with Has.</summary>
	public class SequenceHelper : Action
	{
		readonly string name;

		public SequenceHelper(string name, Match m) : base(m)
		{
			this.name = name;
		}

		public Action Start(PlayerEntity player = null)
			=> ActionDecorators.SendTo(new SequenceStart { Sequence = name, Attributes = SerializeAttributes() }, Match, player, false, false);

		public Action Stop(PlayerEntity player = null) => ActionDecorators.SendTo(new SequenceEnd { Sequence = name }, Match, player, false, false);
	}
}
