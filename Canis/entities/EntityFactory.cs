/*
 * Builds entities by key from creator and deserializer functions that subclasses register in pairs
 * through AddEntry. A created entity gets its owning player and is then moved under parent; a
 * deserialized one receives parent through its deserializer.
 */
using System;
using System.Collections.Generic;
using Canis.messages;

namespace Canis.entities
{
	/// <summary>Makes entities of the kinds registered under each key.</summary>
	public class EntityFactory<K, V> where V : Entity
	{
		readonly Dictionary<K, Func<Match, V>> creators = new Dictionary<K, Func<Match, V>>();
		readonly Dictionary<K, Func<SerializedEntity, Match, Entity, V>> deserializers = new Dictionary<K, Func<SerializedEntity, Match, Entity, V>>();

		protected virtual void initializeEntities() { }

		protected void AddEntry(K key, Func<Match, V> create, Func<SerializedEntity, Match, Entity, V> deserialize)
		{
			// Registering a key again replaces both of its functions.
			creators[key] = create;
			deserializers[key] = deserialize;
		}

		public V CreateEntity(K key, Match m, PlayerEntity owner, Entity parent)
		{
			// A key that was never registered throws KeyNotFoundException from the dictionary.
			V entity = creators[key](m);
			entity.OwningPlayer = owner;
			entity.MoveTo(parent);
			return entity;
		}

		public V DeserializeEntity(K key, SerializedEntity se, Match m, Entity parent) => deserializers[key](se, m, parent);
	}
}
