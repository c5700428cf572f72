/*
 * A picker that asks the chooser for entities. pickTargets sends one SelectionWithTargetsRequired
 * that lists the valid entity ids under the chooser's id. ParseResponse turns the entity lists in
 * the reply back into entities of the match. TargetPicker.execute waits on the counter in between
 * and gathers what ParseResponse yields.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.entities;
using Canis.utils.ids;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;

namespace Canis.actions
{
	/// <summary>Asks the chooser for entities out of a list.</summary>
	public class SelectedFrom : TargetPicker<Entity>
	{
		readonly IEnumerable<Entity> choices;
		readonly int numberToSelect;
		readonly int minimumToSelect;
		readonly bool forced;

		/// <summary>
		/// numberToSelect and minimumToSelect go to the client as they are, and forced is set both
		/// on the list and on the request.
		/// </summary>
		public SelectedFrom(IEnumerable<Entity> choices, Match m, bool waitForResponse = false, int numberToSelect = 1, int minimumToSelect = 1, bool forced = true, object hinter = null) : base(m, waitForResponse)
		{
			this.choices = choices;
			this.numberToSelect = numberToSelect;
			this.minimumToSelect = minimumToSelect;
			this.forced = forced;
		}

		public override IEnumerable<Action> pickTargets()
		{
			// Keeps a counter set earlier with WithSelectionCounter; otherwise it takes the next
			// one, so that execute always has a counter to wait on.
			selectionCounter ??= Match.GetNextSelectionCounter();
			// With no source in the context, the Playmat is the chooser; its id also becomes
			// SourceID unless WithSource set one.
			EntityID chooser = context.Source?.EntityID ?? Match.Playmat.EntityID;
			yield return ActionDecorators.SendTo(new SelectionWithTargetsRequired
			{
				TargetMap = new Dictionary<EntityID, TargetInformation[]>
				{
					[chooser] = new TargetInformation[]
					{
						new EntityListTargetInformation
						{
							// choices is read when the request is built, so a lazy query gives the
							// entities as they are at that moment.
							ValidTargets = choices.Select(e => e.EntityID).ToArray(),
							NumberToSelect = numberToSelect,
							MinimumToSelect = minimumToSelect,
							Forced = forced,
						},
					},
				},
				SourceID = Source ?? chooser,
				TargetType = Kind,
				Prompt = Prompt,
				Kind = Kind,
				Forced = forced,
				SelectionParams = new Dictionary<string, object>(),
				IgnoreFirst = true,
				Counter = selectionCounter.Value,
			}, context, Match, waitForResponse);
		}

		public override IEnumerable<Entity> ParseResponse(object response)
		{
			// Any other reply, or one with a null selection, yields nothing. Each returned id must
			// be in Match.Entities, or the indexer throws KeyNotFoundException.
			if (response is SelectionWithTargets reply && reply.selection != null)
				foreach (EntityListTargetResponse list in reply.selection.targetResponses.OfType<EntityListTargetResponse>())
					foreach (EntityID id in list.EntityList)
						yield return Match.Entities[id];
		}
	}
}
