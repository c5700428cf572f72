using System.Collections;
using System.Collections.Generic;

namespace Utils.commands
{
	public static class CommandUtil
	{
		// Runs a coroutine to its end now; a yielded IEnumerator runs to its end before the outer one resumes.
		public static void Execute(IEnumerator routine)
		{
			var stack = new Stack<IEnumerator>();
			stack.Push(routine);
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) stack.Pop();
				else if (top.Current is IEnumerator inner) stack.Push(inner);
			}
		}
	}
}
