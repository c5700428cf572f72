using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;

namespace Canis.messages
{
	/// <summary>An entity and its subtree, as saved or sent.</summary>
	public class SerializedEntity
	{
		public EntityID EntityID;
		public string EntityName;
		public SerializableAttributes Attributes;
		public List<SerializedEntity> Children = new List<SerializedEntity>();
	}
}
