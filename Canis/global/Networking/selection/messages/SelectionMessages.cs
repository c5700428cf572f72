using System.Collections.Generic;
using Canis.attributes;
using Canis.messages;
using Canis.utils.ids;
using Canis.utils.localization;
using Networking.selection.targetinformation;

namespace Networking.selection.messages
{
	/// <summary>A request for a player's choice; the reply carries the same Counter.</summary>
	public abstract class SelectionMessage : GameMessage
	{
		public int Counter { get; set; }
		public LocalizableText Prompt { get; set; }
		public string Kind { get; set; }

		public int GetCounter() => Counter;
	}

	public class SelectionWithTargetsRequired : SelectionMessage
	{
		public Dictionary<EntityID, TargetInformation[]> TargetMap { get; set; }
		public EntityID SourceID { get; set; }
		public string TargetType { get; set; }
		public bool Forced { get; set; }
		public Dictionary<string, object> SelectionParams { get; set; }
		public bool IgnoreFirst { get; set; }
	}

	/// <summary>Asks to pick one of the Buttons; the reply is a GameCustomChoice with its index.</summary>
	public class CustomChoiceRequired : SelectionMessage
	{
		public IEnumerable<LocalizableText> Buttons { get; set; }
		public EntityID Source { get; set; }
		/// <summary>The attributes set with Has on the picker that asks (the wildling card the raven holder looks at).</summary>
		public SerializableAttributes Attributes { get; set; }
	}

	/// <summary>Asks for a number up to amount; the reply is a GameCustomChoice.</summary>
	public class IntChoiceRequired : SelectionMessage
	{
		public int amount;
	}

	public interface ISelectionParams
	{
		Dictionary<string, object> Params { get; }
	}
}
