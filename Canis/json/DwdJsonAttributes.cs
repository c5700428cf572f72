using System;

namespace Canis.json
{
	/// <summary>Registers a message class with JSON by its simple name.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DwdJsonMessageAttribute : Attribute
	{
		public bool IsBroadcast { get; }

		public DwdJsonMessageAttribute(bool isBroadcast) { IsBroadcast = isBroadcast; }
	}

	/// <summary>Registers an effect class with JSON by its simple name.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DwdJsonEffectAttribute : Attribute
	{
	}
}
