using System.Collections.Generic;
using Canis.events;

namespace Canis.actions
{
	/// <summary>From now on, runs the action each time the event fires.</summary>
	public class WhenAction : Action
	{
		readonly Event evt;
		readonly Action action;

		public WhenAction(Event evt, Action action, Match m) : base(m)
		{
			this.evt = evt;
			this.action = action;
		}

		public override IEnumerable<Action> execute()
		{
			evt.AddListener(action, Match);
			yield break;
		}
	}
}
