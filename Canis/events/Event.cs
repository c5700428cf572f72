using System.Collections.Generic;
using System.Linq;
using Canis.actions;
using Canis.context;
using Canis.json.events;

namespace Canis.events
{
	/// <summary>A named game event. Firing it tells the clients and runs what waits on it.</summary>
	public class Event : NetworkMessageEvent
	{
		public readonly string EventName;

		public Event(string name)
		{
			EventName = name;
		}

		/// <summary>Runs, in registration order, the WhenAction listeners and the pending Until undos (once).</summary>
		public Action Fire(Match m) => new AnonymousAction(_ => fire(m), m);

		IEnumerable<Action> fire(Match m)
		{
			yield return ActionDecorators.Send(this, m);
			foreach (EventListener l in m.listeners.Where(l => l.eventName == EventName).ToList())
			{
				if (l.undoContext == null)
					yield return l.action;
				else
				{
					m.listeners.Remove(l);
					yield return new AnonymousAction(_ => l.action.Undo(l.undoContext), m).WithContext(l.undoContext);
				}
			}
		}

		internal void AddListener(Action action, Match m) => m.listeners.Add(new EventListener { eventName = EventName, action = action });

		internal void AddUndo(Action action, Context c, Match m) => m.listeners.Add(new EventListener { eventName = EventName, action = action, undoContext = c });
	}

	/// <summary>A WhenAction (runs each time) or an Until undo (runs once, in undoContext).</summary>
	internal class EventListener
	{
		public string eventName;
		public Action action;
		public Context undoContext;
	}
}
