using System.Collections.Generic;
using System.Linq;

namespace Canis.actions
{
	/// <summary>Runs branches side by side, each on its own stack; blocks while any branch is blocked and ends when all have ended.</summary>
	public class SimultaneousAction : Action
	{
		readonly List<IEnumerator<Action>> branches;

		public SimultaneousAction(List<IEnumerator<Action>> branches, Match m) : base(m)
		{
			this.branches = branches;
		}

		public override IEnumerable<Action> execute()
		{
			var stacks = branches.Select(b =>
			{
				var s = new ActionStack();
				s.Push(b);
				return s;
			}).ToList();
			while (true)
			{
				foreach (ActionStack s in stacks)
					if (!s.Done)
						s.Run(Match, this);
				if (stacks.All(s => s.Done))
					yield break;
				yield return null;
			}
		}
	}
}
