using System.Collections.Generic;

namespace Canis.actions
{
	/// <summary>Runs its actions one after the other, each in this action's context.</summary>
	public class ChainedAction : Action
	{
		readonly IEnumerable<Action> actions;

		public ChainedAction(Match m, params Action[] actions) : this(m, (IEnumerable<Action>)actions) { }

		public ChainedAction(Match m, IEnumerable<Action> actions) : base(m)
		{
			this.actions = actions;
		}

		public override IEnumerable<Action> execute() => actions;
	}
}
