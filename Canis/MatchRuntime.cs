using System.Collections.Generic;
using Canis.actions;
using Canis.entities;
using Canis.events;
using Canis.messageRouters;
using Canis.utils.ids;
using Networking.selection.messages;
using Networking.shared.messages;

namespace Canis
{
	/// <summary>The runtime side of a match: threads, pending requests and their replies, outgoing messages.</summary>
	public partial class Match
	{
		readonly Dictionary<string, MatchThread> threads = new Dictionary<string, MatchThread>();
		readonly Dictionary<int, PlayerEntity> counterPlayers = new Dictionary<int, PlayerEntity>();
		readonly Dictionary<int, MatchThread> awaiting = new Dictionary<int, MatchThread>();
		readonly Dictionary<int, object> responses = new Dictionary<int, object>();
		int lastSelectionCounter;
		internal MatchThread runningThread;
		internal Action currentAction;
		internal readonly List<EventListener> listeners = new List<EventListener>();

		public MessageRouter MessageRouter { get; set; }

		/// <summary>Every message the match sends to players leaves here; the host sets it (null drops them).</summary>
		public System.Action<AccountID, DWDEvent> OnMessage;

		public Match()
		{
			MessageRouter = new MainMessageRouter(this);
		}

		public void Run(string thread, Action action)
		{
			MatchThread t = GetThread(thread);
			t.PushAction(action);
			t.Run();
		}

		public MatchThread GetThread(string name)
		{
			if (!threads.TryGetValue(name, out MatchThread t))
				threads[name] = t = new MatchThread(this);
			return t;
		}

		public int GetNextSelectionCounter() => ++lastSelectionCounter;

		public bool HasPendingResponse(int counter) => awaiting.ContainsKey(counter);

		internal void ExpectResponse(int counter, PlayerEntity player)
		{
			counterPlayers[counter] = player;
			awaiting[counter] = runningThread;
			responses.Remove(counter);
		}

		internal PlayerEntity PlayerForCounter(int counter) => counterPlayers.TryGetValue(counter, out PlayerEntity p) ? p : null;

		/// <summary>Stores the reply to a pending request; false if none is pending under that counter.</summary>
		internal bool ReceiveResponse(int counter, object response, out MatchThread thread)
		{
			if (!awaiting.Remove(counter, out thread))
				return false;
			responses[counter] = response;
			return true;
		}

		internal object TakeResponse(int counter) => responses.Remove(counter, out object r) ? r : null;

		public virtual void Write(object msg, AccountID accountId = null)
		{
			string name = msg is IDictionary<string, object> dict && dict.TryGetValue("name", out object n) ? n?.ToString() : msg.GetType().Name;
			MessageRouter.Handle(msg, name, accountId);
		}

		public void DispatchMessage(AccountID accountId, DWDEvent msg) => OnMessage?.Invoke(accountId, msg);

		public virtual Action GetGameResults() => new NoopAction(this);

		public virtual Action GetPreAIDecisionAction(SelectionMessage selection) => new NoopAction(this);

		public virtual Action PreProcessPlayerChoiceWithPlayer(SelectionMessage selection, PlayerEntity player) => new NoopAction(this);

		public virtual Action NotifySelectionFinished(int counter, PlayerEntity selectingPlayer) => new NoopAction(this);
	}
}
