using System.Collections;
using System.Collections.Generic;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.events;

namespace Canis.actions
{
	/// <summary>
	/// A step of the game, run as a coroutine on a MatchThread. Yielding an action runs it to the end before
	/// the yielder goes on; yielding null suspends the thread. A yielded action takes the yielder's context
	/// unless it was decorated with its own.
	/// </summary>
	public class Action : ObjectAttributes, IEnumerable<Action>
	{
		public Match Match { get; }
		public bool Succeeded { get; set; }
		protected Context context;

		Context given;
		Entity target;
		bool targeted;
		IPicker picker;
		Event until;
		Context yielderContext;
		bool yielded;

		public Action(Match m)
		{
			Match = m;
		}

		public virtual IEnumerable<Action> execute() { yield break; }

		protected virtual IEnumerable<Action> undo(Context context) { yield break; }

		internal IEnumerable<Action> Undo(Context c) => undo(c);

		public Action WithContext(Entity e) => WithContext(new Context(e));

		/// <summary>Gives the action its context; an attached picker asks whoever is now acting (SelectionAction hands a vassal's choice to its commander).</summary>
		public Action WithContext(Context c)
		{
			given = c;
			(picker as Action)?.WithContext(c);
			return this;
		}

		public Action Targeting(Entity e)
		{
			target = e;
			targeted = true;
			return this;
		}

		public Action Targeting<T>(TargetPicker<T> p)
		{
			picker = p;
			return this;
		}

		public Action Targeted(Entity e) => Targeting(e);

		public Action Targeted<T>(TargetPicker<T> p) => Targeting(p);

		public Action Target(Entity e) => Targeting(e);

		public Action Until(Event e)
		{
			until = e;
			return this;
		}

		public Action Targeting(Action a, Entity e) => a.Targeting(e);

		public Action Fire(Event e, Match m) => e.Fire(m);

		public IEnumerator<Action> GetEnumerator() => new ActionRun(this);

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		IEnumerable<Action> run(Context inherited)
		{
			Context ctx = given ?? inherited ?? new Context(null);
			if (picker == null)
			{
				foreach (var a in runWith(targeted ? ctx.WithTarget(target) : ctx))
					yield return a;
				yield break;
			}
			context = ctx;
			foreach (var a in picker.Pick())
				yield return a;
			foreach (var t in picker.Picked)
				foreach (var a in runWith(targeted ? picker.PickerContext.WithTarget(target) : picker.PickerContext.WithTarget(t)))
					yield return a;
		}

		IEnumerable<Action> runWith(Context c)
		{
			context = c;
			foreach (var a in execute())
				yield return a;
			until?.AddUndo(this, c, Match);
		}

		/// <summary>One run of an action. Keeps Match.currentAction on the action whose code is running, so
		/// an action iterated inline takes that action's context; a yielded one takes its yielder's.</summary>
		sealed class ActionRun : IEnumerator<Action>
		{
			readonly Action action;
			IEnumerator<Action> inner;

			public ActionRun(Action action)
			{
				this.action = action;
			}

			public Action Current => inner?.Current;
			object IEnumerator.Current => Current;

			public bool MoveNext()
			{
				Match m = action.Match;
				Action caller = m.currentAction;
				if (inner == null)
				{
					inner = action.run(action.yielded ? action.yielderContext : caller?.context).GetEnumerator();
					action.yielded = false;
					action.yielderContext = null;
				}
				m.currentAction = action;
				try
				{
					if (!inner.MoveNext())
						return false;
					if (inner.Current is Action child && !child.yielded)
					{
						child.yielded = true;
						child.yielderContext = action.context;
					}
					return true;
				}
				finally
				{
					m.currentAction = caller;
				}
			}

			public void Reset() => throw new System.NotSupportedException();

			public void Dispose() => inner?.Dispose();
		}
	}

	/// <summary>What an action decorated with a picker needs from it, whatever the picked type.</summary>
	internal interface IPicker
	{
		IEnumerable<Action> Pick();
		IEnumerable<object> Picked { get; }
		Context PickerContext { get; }
	}
}
