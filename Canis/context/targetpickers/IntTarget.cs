/*
 * Picks an integer target: sends the chooser an IntChoiceRequired bounded by max, then reads the
 * number from the GameCustomChoice reply.
 */
using System.Collections.Generic;
using Canis.actions;
using dwd.core.match.messages.outgoing;
using Networking.selection.messages;

namespace Canis.context.targetpickers
{
	/// <summary>Asks the chooser for a number from 0 to max.</summary>
	public class IntTarget : TargetPicker<int>
	{
		readonly int max;

		public IntTarget(int max, Match m, bool waitForResponse = false) : base(m, waitForResponse)
		{
			this.max = max;
		}

		public override IEnumerable<Action> pickTargets()
		{
			// Draws a counter only when none is held, so a repeated pick sends the same counter as
			// before.
			selectionCounter ??= Match.GetNextSelectionCounter();
			yield return ActionDecorators.SendTo(new IntChoiceRequired
			{
				amount = max,
				Prompt = Prompt,
				Kind = Kind,
				Counter = selectionCounter.Value,
			}, context, Match, waitForResponse);
		}

		public override IEnumerable<int> ParseResponse(object response)
		{
			// A choice above max is lowered to max; any other response type yields no target.
			if (response is GameCustomChoice reply)
				yield return System.Math.Min(reply.choice, max);
		}
	}
}
