/*
 * The base of the pickers. execute sends the request through pickTargets and blocks while the
 * reply under selectionCounter is pending. It then takes the reply, parses it into picked, sets
 * Succeeded and yields the action that marks the selection as finished. Pick returns the picker
 * itself, so Action.run steps it and then reads Picked and PickerContext to run its body once per
 * target.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.context;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

namespace Canis.actions
{
	/// <summary>
	/// Asks a player to choose. An action decorated with a picker runs once per chosen target, in the
	/// picker's context (Source = the chooser) with the target replaced. Succeeded tells whether anything was chosen.
	/// </summary>
	public abstract class TargetPicker<T> : Action, IPicker
	{
		/// <summary>
		/// Null until pickTargets or WithSelectionCounter sets it; execute reads it only after
		/// pickTargets has been stepped.
		/// </summary>
		protected int? selectionCounter;
		protected string Kind;
		protected LocalizableText Prompt;
		protected EntityID Source;
		protected readonly bool waitForResponse;
		List<object> picked = new List<object>();

		protected TargetPicker(Match m, bool waitForResponse) : base(m)
		{
			this.waitForResponse = waitForResponse;
		}

		/// <summary>Sends the request, setting selectionCounter.</summary>
		public abstract IEnumerable<Action> pickTargets();

		public abstract IEnumerable<T> ParseResponse(object response);

		public TargetPicker<T> WithKind(string kind)
		{
			Kind = kind;
			return this;
		}

		public TargetPicker<T> WithPrompt(string prompt) => WithPrompt(new LocalizableText(prompt));

		public TargetPicker<T> WithPrompt(LocalizableText prompt)
		{
			Prompt = prompt;
			return this;
		}

		public TargetPicker<T> WithSelectionCounter(int counter)
		{
			selectionCounter = counter;
			return this;
		}

		public TargetPicker<T> WithSource(EntityID source)
		{
			Source = source;
			return this;
		}

		/// <summary>
		/// new hides Action.WithContext(Entity) so that chaining keeps the picker type; both forms
		/// set the same context.
		/// </summary>
		public new TargetPicker<T> WithContext(Entity e)
		{
			base.WithContext(e);
			return this;
		}

		public override IEnumerable<Action> execute()
		{
			// Reset on each run, so a rerun does not keep earlier picks.
			picked = new List<object>();
			foreach (Action a in pickTargets())
				yield return a;
			// With no counter, nothing was asked: picked stays empty and Succeeded keeps its
			// earlier value.
			if (selectionCounter == null)
				yield break;
			int counter = selectionCounter.Value;
			while (Match.HasPendingResponse(counter))
				yield return null;
			object response = Match.TakeResponse(counter);
			// A null reply leaves picked empty, so Succeeded becomes false.
			if (response != null)
				picked = ParseResponse(response).Cast<object>().ToList();
			Succeeded = picked.Any();
			yield return Match.NotifySelectionFinished(counter, context.Source?.OwningPlayer);
		}

		IEnumerable<Action> IPicker.Pick() => this;
		IEnumerable<object> IPicker.Picked => picked;
		/// <summary>
		/// Set only once execute has started, so it is read after Pick has been stepped.
		/// </summary>
		Context IPicker.PickerContext => context;
	}
}
