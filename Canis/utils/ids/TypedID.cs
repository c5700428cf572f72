using System;
using System.Threading;

namespace Canis.utils.ids
{
	/// <summary>The common base of every id: a number, equal by kind and value.</summary>
	public class TypedID : IEquatable<TypedID>
	{
		public long _ID;

		public TypedID() { }
		public TypedID(long id) { _ID = id; }

		public bool Equals(TypedID other) => !ReferenceEquals(other, null) && other.GetType() == GetType() && other._ID == _ID;
		public override bool Equals(object obj) => Equals(obj as TypedID);
		public override int GetHashCode() => HashCode.Combine(GetType(), _ID);
		public override string ToString() => _ID.ToString();

		public static bool operator ==(TypedID a, TypedID b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		public static bool operator !=(TypedID a, TypedID b) => !(a == b);
		public static explicit operator long(TypedID id) => id._ID;
	}

	public class EntityID : TypedID
	{
		public static readonly EntityID Empty = new EntityID(0);
		static long nextID = 1;

		public EntityID() { }
		public EntityID(long id) : base(id) { }

		/// <summary>Restarts allocation, so a match numbers its entities the same way each time.</summary>
		public static void ResetNextID(long next) { nextID = next; }
		public static EntityID Next() => new EntityID(nextID++);
		/// <summary>Keeps allocation above an id restored from a saved state.</summary>
		public static void Reserve(long id) { if (id >= nextID) nextID = id + 1; }
	}

	public class ArchetypeID : TypedID
	{
		public static readonly ArchetypeID Empty = new ArchetypeID(0);

		public ArchetypeID() { }
		public ArchetypeID(long id) : base(id) { }
		public ArchetypeID(string id) : base(long.Parse(id)) { }
	}

	public class AccountID : TypedID
	{
		public static readonly AccountID Empty = new AccountID(0);

		public AccountID() { }
		public AccountID(long id) : base(id) { }
	}

	public class GameID : TypedID
	{
		public GameID() { }
		public GameID(long id) : base(id) { }
	}

	/// <summary>Each <c>new AbilityID()</c> is a new key.</summary>
	public class AbilityID : TypedID
	{
		static long nextID;

		public AbilityID() : base(Interlocked.Increment(ref nextID)) { }
		public AbilityID(long id) : base(id) { }
	}
}
