/*
 * An attribute bag stores typed attributes in a SortedDictionary by key, so iteration and
 * serialization go in key order. Values come in through Has/SetAttribute or from
 * SerializableAttributes, where each key's type is looked up in AttributeDefinitions. They go out
 * through GetAttributeValue, SerializeAttributes and CopyAttributesFrom. SerializableAttributes is
 * the untyped key-to-value form, and the Attribute extensions are shorthands for
 * GetAttributeValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Canis.attributes
{
	/// <summary>An attribute bag, keyed by the attribute definitions' keys.</summary>
	public class ObjectAttributes
	{
		protected readonly SortedDictionary<int, IAttribute> attributes = new SortedDictionary<int, IAttribute>();

		public ObjectAttributes() { }

		public ObjectAttributes(SerializableAttributes serialized)
		{
			if (serialized != null)
				foreach (var pair in serialized.Values)
					attributes[pair.Key] = AttributeDefinitions.Create(pair.Key, AttributeDefinitions.GetType(pair.Key) ?? typeof(object), pair.Value);
		}

		public ObjectAttributes Has<T>(AttributeDefinition<T> def, T value) => SetAttribute(def, value);

		/// <summary>
		/// Lets a plain struct value be stored under a nullable definition without a cast.
		/// </summary>
		public ObjectAttributes Has<T>(AttributeDefinition<T?> def, T value) where T : struct => SetAttribute<T?>(def, value);

		public ObjectAttributes Has<T>(AttributeDefinition<T[]> def, params T[] values) => SetAttribute(def, values);

		public ObjectAttributes SetAttribute<T>(AttributeDefinition<T> def, T value)
		{
			// The stored object is updated in place only when its type matches T. Otherwise it is
			// replaced by a new MutableAttribute whose OriginalValue is the new value.
			if (attributes.TryGetValue(def.Key, out var attr) && attr is AttributeValue<T> stored)
				stored.Value = value;
			else
				attributes[def.Key] = def.Factory(value);
			return this;
		}

		public T GetAttributeValue<T>(AttributeDefinition<T> def, T defaultValue = default)
		{
			var attr = GetAttribute(def);
			// A stored null also gives defaultValue.
			return attr == null || attr.Value == null ? defaultValue : attr.Value;
		}

		/// <summary>
		/// A missing or null value gives defaultValue: an unset int? read with default 0 gives 0.
		/// </summary>
		public T GetAttributeValue<T>(AttributeDefinition<T?> def, T defaultValue = default) where T : struct
			=> GetAttribute(def)?.Value ?? defaultValue;

		/// <summary>The stored attribute, or an unstored one holding the default value.</summary>
		public AttributeValue<T> GetAttribute<T>(AttributeDefinition<T> def)
			=> attributes.TryGetValue(def.Key, out var attr) && attr is AttributeValue<T> stored ? stored : new AttributeValue<T>(def.Key, default);

		public SerializableAttributes SerializeAttributes()
		{
			var result = new SerializableAttributes();
			// Null values are left out, so after a round trip through this form a key set to null
			// is absent.
			foreach (var pair in attributes)
				if (pair.Value.Value != null)
					result.Values[pair.Key] = pair.Value.Value;
			return result;
		}

		/// <summary>Copies every attribute of another bag; lists are copied so the two don't share them.</summary>
		protected void CopyAttributesFrom(ObjectAttributes other)
		{
			foreach (var pair in other.attributes)
			{
				object value = pair.Value.Value;
				// A list that is not an array is rebuilt through its type's constructor that takes
				// a collection, such as List<T>(IEnumerable<T>); an array is passed on as the same
				// object.
				if (value is IList list && !(value is Array))
					value = Activator.CreateInstance(value.GetType(), list);
				// The copy is a MutableAttribute of the source's value type, so its OriginalValue
				// is the source's current value.
				attributes[pair.Key] = AttributeDefinitions.Create(pair.Key, pair.Value.ValueType, value);
			}
		}
	}

	/// <summary>Attribute values by key, as they are sent and saved.</summary>
	public class SerializableAttributes
	{
		public SortedDictionary<int, object> Values = new SortedDictionary<int, object>();

		public bool TryGetValue<T>(AttributeDefinition<T> def, out T value)
		{
			// A value of another type gives false, as if the key were absent.
			if (Values.TryGetValue(def.Key, out var v) && v is T t)
			{
				value = t;
				return true;
			}
			value = default;
			return false;
		}
	}

	public class ReadOnlyAttributes : ObjectAttributes
	{
		public ReadOnlyAttributes(SerializableAttributes serialized) : base(serialized) { }
	}

	public static class AttributeExtensions
	{
		public static T Attribute<T>(this ObjectAttributes o, AttributeDefinition<T> def, T defaultValue = default) => o.GetAttributeValue(def, defaultValue);

		public static T Attribute<T>(this ObjectAttributes o, AttributeDefinition<T?> def, T defaultValue = default) where T : struct => o.GetAttributeValue(def, defaultValue);
	}
}
