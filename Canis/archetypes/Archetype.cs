/*
 * Archetypes are templates for entities. The Archetypes registry is filled by Configure from
 * AllArchetypes and builds entities from an id or a template. ArchetypesSingleton holds the
 * registry given to setArchetypes. Build makes a new Entity named after the archetype's runtime
 * type and moves it under the parent.
 */
using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;

namespace canis.archetypes
{
	/// <summary>The template an entity is built from: its default attributes.</summary>
	public class Archetype : ObjectAttributes
	{
		/// <summary>
		/// An archetype that does not override this shares the Empty key, so in Configure only the
		/// last such archetype stays registered.
		/// </summary>
		public virtual ArchetypeID ArchetypeID => ArchetypeID.Empty;

		public virtual Entity Build(Match m, PlayerEntity owner, Entity parent) => new Entity(m, owner, this, GetType().Name).MoveTo(parent);
	}

	/// <summary>Every archetype of a game, by id.</summary>
	public class Archetypes
	{
		readonly Dictionary<ArchetypeID, Archetype> byID = new Dictionary<ArchetypeID, Archetype>();

		public virtual void Configure()
		{
			// Cleared first, so calling Configure again does not keep archetypes that are no
			// longer listed.
			byID.Clear();
			foreach (var arch in AllArchetypes())
				byID[arch.ArchetypeID] = arch;
		}

		public virtual IEnumerable<Archetype> AllArchetypes() { yield break; }

		/// <summary>
		/// Gives null for a null or unregistered id, and CreateEntity by id then throws
		/// NullReferenceException when it calls Build.
		/// </summary>
		public Archetype Get(ArchetypeID id) => id != null && byID.TryGetValue(id, out var arch) ? arch : null;

		public virtual Entity CreateEntity(ArchetypeID id, Match m, PlayerEntity owner, Entity parent) => CreateEntity(Get(id), m, owner, parent);

		public virtual Entity CreateEntity(Archetype arch, Match m, PlayerEntity owner, Entity parent) => arch.Build(m, owner, parent);

		public virtual void CreateEntities(ArchetypeID id, Match m, PlayerEntity owner, Entity parent, int num) => CreateEntities(Get(id), m, owner, parent, num);

		public virtual void CreateEntities(Archetype arch, Match m, PlayerEntity owner, Entity parent, int num)
		{
			// A num of zero or less creates nothing.
			for (int i = 0; i < num; i++)
				CreateEntity(arch, m, owner, parent);
		}

		public virtual Entity DeserializeEntity(ArchetypeID id, SerializedEntity se, Match m, Entity parent) => new Entity(se, m, parent);
	}

	public static class ArchetypesSingleton
	{
		/// <summary>
		/// Null until setArchetypes is called.
		/// </summary>
		public static Archetypes Instance { get; private set; }

		public static void setArchetypes(Archetypes archetypes) { Instance = archetypes; }
	}
}
