using System.Collections.Generic;
using System.Linq;
using Canis.utils.ids;
using Networking.selection.targetresponse;

namespace Networking.selection.messages.outgoing
{
	/// <summary>A reply that carries the Counter of the request it answers.</summary>
	public interface ISelectionCounter
	{
		int GetCounter();
	}

	/// <summary>The reply to a SelectionWithTargetsRequired (or another request with targets).</summary>
	public class SelectionWithTargets : ISelectionCounter
	{
		public GameID gameID;
		public int counter;
		public EntityIDTargetResponses selection;

		public SelectionWithTargets() { }

		public SelectionWithTargets(SelectionMessage request, EntityID selector, IEnumerable<TargetResponse> responses)
		{
			gameID = request.GameID;
			counter = request.Counter;
			selection = new EntityIDTargetResponses { entityID = selector, targetResponses = responses.ToList() };
		}

		public int GetCounter() => counter;
	}

	/// <summary>The chosen entity (null for none) and the targets chosen for it.</summary>
	public class EntityIDTargetResponses
	{
		public EntityID entityID;
		public List<TargetResponse> targetResponses = new List<TargetResponse>();
	}

	public static class Outgoing
	{
		public static SelectionWithTargets SelectionWithTargets(SelectionMessage request, EntityID selector, IEnumerable<TargetResponse> responses)
			=> new SelectionWithTargets(request, selector, responses);
	}
}
