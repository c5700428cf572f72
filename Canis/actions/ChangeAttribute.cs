using System.Collections.Generic;
using Canis.attributes;

namespace Canis.actions
{
	/// <summary>Sets an attribute on the target, or on the Playmat when there is none.</summary>
	public class ChangeAttribute<T> : Action
	{
		readonly AttributeDefinition<T> attribute;
		readonly T value;

		public ChangeAttribute(AttributeDefinition<T> attribute, T value, Match m) : base(m)
		{
			this.attribute = attribute;
			this.value = value;
		}

		public override IEnumerable<Action> execute()
		{
			(context.Target ?? Match.Playmat).SetAttribute(attribute, value);
			yield break;
		}
	}
}
