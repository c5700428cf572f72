/*
 * Holds the target answers of a selection reply; the entity list is serialized to JSON under the
 * name entityList.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.utils.ids;
using JsonFx.Json;

namespace Networking.selection.targetresponse
{
	public abstract class TargetResponse
	{
	}

	public class EntityListTargetResponse : TargetResponse
	{
		[JsonName("entityList")] public List<EntityID> EntityList = new List<EntityID>();

		public EntityListTargetResponse() { }

		/// <summary>
		/// Copies the ids into a new list.
		/// </summary>
		public EntityListTargetResponse(IEnumerable<EntityID> entities) { EntityList = entities.ToList(); }
	}
}
