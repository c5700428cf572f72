/*
 * Resets the targeted player's selection-filter entity and then writes a given list of attributes
 * onto it, all inside one "SelectionFiltering" sequence. Each listed force or filter attribute is
 * cleared to its unset value: EntityID.Empty, -1, false, an empty list or an empty array. A change
 * is yielded only when the current value differs from that unset value. The attrs list is then
 * applied in order, each entry dispatched on its ValueType to the typed definition found by name
 * in IronAttributes.Definitions. Entries of any other value type are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.utils.ids;
using Canis.attributes;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using MatchActions = Canis.actions;
using IronCanis.networking.messages;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions
{
	public class PlayerSelectionFilterAction : Action
	{
		/// <summary>
		/// Applied after the reset, so an entry here overrides the cleared value of the same
		/// attribute.
		/// </summary>
		public List<IAttribute> attrs;
		private List<AttributeDefinition<EntityID>> entityIDAttributes = new List<AttributeDefinition<EntityID>>
        {
            IronAttributes.ForceSelectionStepOne,
            IronAttributes.ForceSelectionStepTwo,
			IronAttributes.FilterSelectionStepOne,
			IronAttributes.FilterSelectionStepTwo
		};
		/// <summary>
		/// -1 is the unset value for these, matching the default read and the value written back
		/// below.
		/// </summary>
		private List<AttributeDefinition<int?>> intAttributes = new List<AttributeDefinition<int?>>()
		{
			IronAttributes.ForceIntChoice,
			IronAttributes.FilterIntChoice
		};
		private List<AttributeDefinition<bool?>> boolAttributes = new List<AttributeDefinition<bool?>>()
		{
			IronAttributes.FilterDone,
			IronAttributes.ForceDone
		};
		private List<AttributeDefinition<List<string>>> stringListAttributes = new List<AttributeDefinition<List<string>>>()
		{
			IronAttributes.ForceSelectionList
		};
		private List<AttributeDefinition<EntityID[]>> entityListAttributes = new List<AttributeDefinition<EntityID[]>>()
		{
			IronAttributes.FilterManySelectionStepOne
		};

		public PlayerSelectionFilterAction(List<IAttribute> attrs, Match m) : base(m)
		{
			this.attrs = attrs;
		}

		public override IEnumerable<Action> execute()
		{
			// The action must target an IronPlayer; any other target makes this cast throw.
			IronPlayer player = (IronPlayer)context.Target;
			SequenceHelper sh = new SequenceHelper("SelectionFiltering", Match);
			// All reads and writes go to this entity, not to the player itself.
			Entity selectionEntity = player.playerSelectionFilter.selectionAttrsEnt;

			yield return sh.Start();

			foreach (AttributeDefinition<EntityID> a in entityIDAttributes)
			{
				// Only set IDs are cleared, so an already-empty attribute produces no action.
				if (selectionEntity.GetAttributeValue(a, EntityID.Empty) != EntityID.Empty)
				{
					yield return new MatchActions.ChangeAttribute<EntityID>(a, EntityID.Empty, Match)
						.Targeting(selectionEntity);
				}
			}

			foreach (AttributeDefinition<int?> a in intAttributes)
			{
				// An attribute with no value reads as -1 and is left alone. Any other value, for
				// example 3, is reset to -1.
				int value = selectionEntity.GetAttributeValue(a, -1);

				if (value != -1)
				{
					yield return new MatchActions.ChangeAttribute<int?>(a, -1, Match)
						.Targeting(selectionEntity);
				}
			}

			foreach (AttributeDefinition<bool?> a in boolAttributes)
			{
				bool value = selectionEntity.GetAttributeValue(a, false);

				if (value)
				{
					yield return new MatchActions.ChangeAttribute<bool?>(a, false, Match)
						.Targeting(selectionEntity);
				}
			}

			foreach (AttributeDefinition<List<string>> a in stringListAttributes)
			{
				// A missing list reads as empty, so only a non-empty list triggers a change.
				List<string> value = selectionEntity.GetAttributeValue(a, new List<string>());

				if (value.Any())
				{
					yield return new MatchActions.ChangeAttribute<List<string>>(a, new List<string>(), Match)
						.Targeting(selectionEntity);
				}
			}

			foreach (AttributeDefinition<EntityID[]> a in entityListAttributes)
			{
				EntityID[] value = selectionEntity.GetAttributeValue(a, new EntityID[] {});

				if (value.Any())
				{
					yield return new MatchActions.ChangeAttribute<EntityID[]>(a, new EntityID[] { }, Match)
						.Targeting(selectionEntity);
				}
			}

			// Entries run after all resets. For example, FilterIntChoice at 3 is first reset to
			// -1, then set to 5 if attrs holds 5.
			foreach (IAttribute attr in attrs)
			{
				if (typeof(int?) == attr.ValueType)
				{
					// The definition is looked up by the attribute's Name; a name not in
					// Definitions, or a definition of another type, throws here.
					yield return new MatchActions.ChangeAttribute<int?>((AttributeDefinition<int?>)IronAttributes.Definitions[attr.Name], (int?)attr.Value, Match)
						.Targeting(selectionEntity);
				}
				else if (typeof(EntityID) == attr.ValueType)
				{
					yield return new MatchActions.ChangeAttribute<EntityID>((AttributeDefinition<EntityID>)IronAttributes.Definitions[attr.Name], (EntityID)attr.Value, Match)
						.Targeting(selectionEntity);

				}
				else if (typeof(bool?) == attr.ValueType)
				{
					yield return new MatchActions.ChangeAttribute<bool?>((AttributeDefinition<bool?>)IronAttributes.Definitions[attr.Name], (bool?)attr.Value, Match)
						.Targeting(selectionEntity);
				}
				else if (typeof(List<string>) == attr.ValueType)
				{
					yield return new MatchActions.ChangeAttribute<List<string>>((AttributeDefinition<List<string>>)IronAttributes.Definitions[attr.Name], (List<string>)attr.Value, Match)
						.Targeting(selectionEntity);
				}
				else if (typeof(EntityID[]) == attr.ValueType)
				{
					yield return new MatchActions.ChangeAttribute<EntityID[]>((AttributeDefinition<EntityID[]>)IronAttributes.Definitions[attr.Name], (EntityID[])attr.Value, Match)
						.Targeting(selectionEntity);
				}
			}

			// Ends the sequence opened by sh.Start(), so resets and new values are grouped in one
			// sequence.
			yield return sh.Stop();
		}
	}
}
