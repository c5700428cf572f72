/*
 * An Entity is a node in the match's entity tree. Each constructor registers it in Match.Entities
 * under its id. A new entity takes EntityID.Next(), while a loaded entity keeps its serialized id.
 * Serialize and the SerializedEntity constructor both recurse through Children. MoveTo keeps
 * Parent and the parent's Children list in step.
 */
using System.Collections.Generic;
using System.Linq;
using canis.archetypes;
using Canis.attributes;
using Canis.messages;
using Canis.utils.ids;

namespace Canis.entities
{
	/// <summary>A thing in a match: an attribute bag with an id, a place in the entity tree and an owner.</summary>
	public class Entity : ObjectAttributes
	{
		public EntityID EntityID { get; }
		public Match Match { get; }
		public Entity Parent { get; private set; }
		public List<Entity> Children { get; } = new List<Entity>();
		public string EntityName { get; }

		PlayerEntity owningPlayer;
		public virtual PlayerEntity OwningPlayer
		{
			get => owningPlayer;
			// Writing OwnerID here lets a serialized entity carry its owner; the loading
			// constructor reads it back.
			internal set { owningPlayer = value; SetAttribute(CoreAttributes.OwnerID, value?.EntityID); }
		}

		public Entity(Match m, string name) : this(m, EntityID.Next(), name) { }

		public Entity(Match m, PlayerEntity owner, Archetype archetype, string name) : this(m, EntityID.Next(), name)
		{
			if (archetype != null)
				CopyAttributesFrom(archetype);
			OwningPlayer = owner;
		}

		public Entity(SerializedEntity se, Match m, Entity parent) : base(se.Attributes)
		{
			EntityID = se.EntityID;
			EntityName = se.EntityName;
			Match = m;
			EntityID.Reserve(EntityID._ID);
			m.Entities[EntityID] = this;
			if (parent != null)
				MoveTo(parent);
			// The owner is found only if it is already in m.Entities, otherwise owningPlayer stays
			// null. Setting the field directly leaves the OwnerID attribute unwritten.
			if (GetAttributeValue(CoreAttributes.OwnerID, null) is EntityID ownerID && m.Entities.TryGetValue(ownerID, out var owner))
				owningPlayer = owner as PlayerEntity;
			foreach (var child in se.Children)
			{
				var e = m.CreateEntity(child, m, this);
				// If CreateEntity did not attach the child here, it is appended now, so children
				// keep their serialized order.
				if (e.Parent != this)
					e.MoveTo(this);
			}
		}

		Entity(Match m, EntityID id, string name)
		{
			EntityID = id;
			EntityName = name;
			Match = m;
			m.Entities[id] = this;
		}

		/// <summary>
		/// Pre-order traversal, with each child before its own descendants: A with children B
		/// (holding C) and D yields B, C, D.
		/// </summary>
		public IEnumerable<Entity> Descendents => Children.SelectMany(c => c.Descendents.Prepend(c));

		public Entity ChildAt(int index) => Children[index];

		public Entity MoveTo(Entity parent) => MoveTo(parent, -1);

		public Entity MoveTo(Entity parent, int index)
		{
			// The entity leaves its old parent first, so a move within the same parent indexes
			// into the list that is one shorter.
			Parent?.Children.Remove(this);
			Parent = parent;
			if (parent != null)
			{
				// -1, or any index past the end, appends. With 3 children, index 5 appends, and
				// index 3 inserts at the end.
				if (index < 0 || index > parent.Children.Count)
					parent.Children.Add(this);
				else
					parent.Children.Insert(index, this);
			}
			return this;
		}

		public SerializedEntity Serialize() => new SerializedEntity
		{
			EntityID = EntityID,
			EntityName = EntityName,
			Attributes = SerializeAttributes(),
			Children = Children.Select(c => c.Serialize()).ToList(),
		};

		public override string ToString() => $"{EntityName}#{EntityID}";
	}
}
