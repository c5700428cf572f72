/*
 * Adds a fixed delta to a nullable int attribute of the action's target.
 */
using System.Collections.Generic;
using Canis.attributes;

namespace Canis.actions
{
	/// <summary>Adds to an int attribute of the target.</summary>
	public class ModifyAttribute : Action
	{
		readonly AttributeDefinition<int?> attribute;
		readonly int delta;

		public ModifyAttribute(AttributeDefinition<int?> attribute, int delta, Match m) : base(m)
		{
			this.attribute = attribute;
			this.delta = delta;
		}

		public override IEnumerable<Action> execute()
		{
			// A missing or null value counts as 0, so delta 3 on an unset attribute stores 3. This
			// needs a target in the context.
			context.Target.SetAttribute<int?>(attribute, context.Target.GetAttributeValue(attribute, 0) + delta);
			yield break;
		}
	}
}
