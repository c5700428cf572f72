/*
 * Attribute values are keyed by an int name. The non-generic IAttribute lets one bag hold values
 * of mixed types and set them from untyped data.
 */
using System;

namespace Canis.attributes
{
	public interface IAttribute
	{
		int Name { get; }
		Type ValueType { get; }
		object Value { get; }
		void SetValue(object value);
	}

	public interface IAttribute<T> : IAttribute
	{
		new T Value { get; }
	}

	public class AttributeValue<T> : IAttribute<T>
	{
		public int Name { get; }
		public T Value { get; set; }
		public Type ValueType => typeof(T);
		object IAttribute.Value => Value;

		public AttributeValue(int name, T value) { Name = name; Value = value; }

		/// <summary>
		/// Null sets default(T), and a value of another type throws InvalidCastException.
		/// </summary>
		public virtual void SetValue(object value) { Value = value == null ? default : (T)value; }
	}

	/// <summary>A stored attribute: its live value and the value it was first given.</summary>
	public class MutableAttribute<T> : AttributeValue<T>
	{
		public T OriginalValue { get; set; }

		/// <summary>
		/// OriginalValue keeps the first value; later changes through Value or SetValue leave it as
		/// it was.
		/// </summary>
		public MutableAttribute(int name, T value) : base(name, value) { OriginalValue = value; }
	}
}
