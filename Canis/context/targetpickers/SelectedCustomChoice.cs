/*
 * Picks a button index: sends a CustomChoiceRequired with the buttons, a source entity and the
 * picker's serialized attributes, then reads the index from the GameCustomChoice reply.
 */
using System.Collections.Generic;
using Canis.actions;
using Canis.utils.localization;
using dwd.core.match.messages.outgoing;
using Networking.selection.messages;

namespace Canis.context.targetpickers
{
	/// <summary>Asks the chooser to press one of the buttons; the target is the button's index.</summary>
	public class SelectedCustomChoice : TargetPicker<int>
	{
		readonly LocalizableText[] buttons;

		/// <summary>
		/// Passes false for waitForResponse, unlike IntTarget, where the caller sets it.
		/// </summary>
		public SelectedCustomChoice(Match m, params LocalizableText[] buttons) : base(m, false)
		{
			this.buttons = buttons;
		}

		public override IEnumerable<Action> pickTargets()
		{
			selectionCounter ??= Match.GetNextSelectionCounter();
			// Source falls back to the context source's entity id when none is set; the counter is
			// drawn once and then kept.
			yield return ActionDecorators.SendTo(new CustomChoiceRequired
			{
				Buttons = buttons,
				Source = Source ?? context.Source?.EntityID,
				Attributes = SerializeAttributes(),
				Prompt = Prompt,
				Kind = Kind,
				Counter = selectionCounter.Value,
			}, context, Match, waitForResponse);
		}

		public override IEnumerable<int> ParseResponse(object response)
		{
			if (response is GameCustomChoice reply)
				yield return reply.choice;
		}
	}
}
