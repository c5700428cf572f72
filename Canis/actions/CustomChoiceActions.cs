using System.Collections.Generic;

namespace Canis.actions
{
	/// <summary>Runs the action at the index its target (a picked int) names.</summary>
	public class CustomChoiceActions : Action
	{
		readonly Action[] actions;

		public CustomChoiceActions(Match m, params Action[] actions) : base(m)
		{
			this.actions = actions;
		}

		public override IEnumerable<Action> execute()
		{
			yield return actions[context.GetTarget<int>()];
		}
	}
}
