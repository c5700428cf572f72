// Stand-in for JsonFx.Json.JsonNameAttribute (JsonFx library): the JSON key of a field or property, read by Canis.json.JSON.
using System;

namespace JsonFx.Json
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonNameAttribute : Attribute
	{
		public string Name { get; }

		public JsonNameAttribute(string name) { Name = name; }
	}
}
