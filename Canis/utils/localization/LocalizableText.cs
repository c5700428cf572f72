/*
 * Carries localization keys that display as the key itself, followed by their variables when there
 * are any. Equality and hashing both go through the displayed text, so the two types compare by
 * what they show.
 */
using System.Collections.Generic;
using System.Linq;

namespace Canis.utils.localization
{
	/// <summary>A localization key, or raw text; there is no string table, so it shows as its key.</summary>
	public class LocalizableText
	{
		public static readonly LocalizableText Empty = new LocalizableText("");

		public string ID;

		public LocalizableText() { }
		public LocalizableText(string id) { ID = id; }

		public virtual string DisplayText => ID;

		public override string ToString() => DisplayText;
		/// <summary>
		/// The same key with different variables compares unequal, while a variables text with no
		/// variables equals a plain text with the same ID.
		/// </summary>
		public override bool Equals(object obj) => obj is LocalizableText t && t.ToString() == ToString();
		/// <summary>
		/// A null displayed text hashes like an empty one.
		/// </summary>
		public override int GetHashCode() => (ToString() ?? "").GetHashCode();

		/// <summary>
		/// A null text converts to a null string.
		/// </summary>
		public static implicit operator string(LocalizableText t) => t?.ToString();
		public static bool operator ==(LocalizableText a, LocalizableText b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		public static bool operator !=(LocalizableText a, LocalizableText b) => !(a == b);
	}

	public class LocalizableTextVariables : LocalizableText
	{
		public TextVariables Variables;

		public LocalizableTextVariables() { }
		public LocalizableTextVariables(string id) : base(id) { }
		public LocalizableTextVariables(string id, TextVariables vars) : base(id) { Variables = vars; }

		/// <summary>
		/// E.g. ID "hit" with {b=2, a=1} shows as "hit {a=1, b=2}", because the SortedDictionary
		/// orders the keys.
		/// </summary>
		public override string DisplayText => Variables == null || Variables.Values.Count == 0
			? ID : ID + " {" + string.Join(", ", Variables.Values.Select(v => v.Key + "=" + v.Value)) + "}";
	}

	public class TextVariables
	{
		public SortedDictionary<string, object> Values = new SortedDictionary<string, object>();

		/// <summary>
		/// Returns this so calls can chain; a repeated key overwrites its earlier value.
		/// </summary>
		public TextVariables WithObject(string key, object value) { Values[key] = value; return this; }
	}
}
