using System.Collections.Generic;
using Canis.actions;

namespace Canis
{
	/// <summary>A named coroutine stack of a match. Run() steps it until it is empty or blocked.</summary>
	public class MatchThread
	{
		readonly Match match;
		readonly ActionStack stack = new ActionStack();
		bool running;

		public MatchThread(Match match)
		{
			this.match = match;
		}

		public bool IsEmpty => stack.Done;

		public void PushAction(Action action) => stack.Push(action.GetEnumerator());

		public void Run()
		{
			if (running)
				return;
			running = true;
			MatchThread previous = match.runningThread;
			match.runningThread = this;
			try
			{
				stack.Run(match, null);
			}
			finally
			{
				running = false;
				match.runningThread = previous;
			}
		}
	}

	/// <summary>A stack of action enumerators: a yielded action is pushed, an ended one popped, null blocks.</summary>
	internal class ActionStack
	{
		readonly List<IEnumerator<Action>> frames = new List<IEnumerator<Action>>();

		public bool Done => frames.Count == 0;

		public void Push(IEnumerator<Action> e) => frames.Add(e);

		/// <summary>Steps until empty (true) or blocked (false). Bottom frames take the owner's context.</summary>
		public bool Run(Match match, Action owner)
		{
			Action caller = match.currentAction;
			try
			{
				while (frames.Count > 0)
				{
					int i = frames.Count - 1;
					IEnumerator<Action> top = frames[i];
					match.currentAction = owner;
					if (!top.MoveNext())
					{
						frames.RemoveAt(i);
						continue;
					}
					if (top.Current == null)
						return false;
					frames.Add(top.Current.GetEnumerator());
				}
				return true;
			}
			finally
			{
				match.currentAction = caller;
			}
		}
	}
}
