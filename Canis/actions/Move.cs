using System.Collections.Generic;
using Canis.entities;

namespace Canis.actions
{
	/// <summary>Moves the target under dest at a child index (0 = front, -1 = end).</summary>
	public class Move : Action
	{
		readonly Entity dest;
		readonly int index;

		public Move(Entity dest, Match m, int index = -1) : base(m)
		{
			this.dest = dest;
			this.index = index;
		}

		public override IEnumerable<Action> execute()
		{
			context.Target.MoveTo(dest, index);
			yield break;
		}
	}
}
