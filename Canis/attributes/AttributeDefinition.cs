/*
 * An AttributeDefinition pairs an int key with a value type and makes MutableAttribute values for
 * it. AttributeDefinitions maps a key back to its type, so serialized values can be rebuilt into
 * typed attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Canis.attributes
{
	public interface IAttributeDefinition
	{
		int Key { get; }
		Type ValueType { get; }
	}

	public interface IAttributeDefinitions : IEnumerable<IAttributeDefinition>
	{
		IAttributeDefinition this[int key] { get; }
		Type GetAttributeType(int key);
		string GetName(IAttributeDefinition definition);
	}

	public class AttributeDefinition<T> : IAttributeDefinition
	{
		public int Key { get; }
		public Type ValueType => typeof(T);

		public AttributeDefinition(int key) { Key = key; }

		/// <summary>
		/// Each call makes a new attribute whose OriginalValue is the given value.
		/// </summary>
		public MutableAttribute<T> Factory(T value) => new MutableAttribute<T>(Key, value);
	}

	/// <summary>The registry of every attribute key and its value type, for rebuilding serialized attributes.</summary>
	public static class AttributeDefinitions
	{
		static IAttributeDefinitions definitions;

		public static void Initialize(IAttributeDefinitions defs) { definitions = defs; }

		public static Type GetType(int key)
		{
			// Uses the registry set by Initialize first. When no registry was set, or it returns
			// null, it searches the TCAttributes and CoreAttributes lists. An unknown key gives
			// null.
			var def = definitions?[key] ?? TCAttributes.DefinitionsList().Concat(CoreAttributes.DefinitionsList()).FirstOrDefault(d => d.Key == key);
			return def?.ValueType;
		}

		internal static IAttribute Create(int key, Type type, object value)
		{
			// Builds MutableAttribute of the given type through reflection, and SetValue then
			// casts the value, so a value that does not match the type throws
			// InvalidCastException.
			var attr = (IAttribute)Activator.CreateInstance(typeof(MutableAttribute<>).MakeGenericType(type), key, null);
			attr.SetValue(value);
			return attr;
		}
	}
}
