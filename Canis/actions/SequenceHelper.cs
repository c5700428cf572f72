using Canis.entities;

namespace Canis.actions
{
	/// <summary>Groups what happens between Start() and Stop() for the clients' animations; nothing to do headless.</summary>
	public class SequenceHelper : Action
	{
		public SequenceHelper(string name, Match m) : base(m) { }

		public Action Start(PlayerEntity player = null) => new NoopAction(Match);

		public Action Stop(PlayerEntity player = null) => new NoopAction(Match);
	}
}
