/*
 * Represents a player as an entity that owns itself and keeps its account id and AI flag as
 * attributes.
 */
using Canis.attributes;
using Canis.messages;
using Canis.utils.ids;

namespace Canis.entities
{
	public partial class PlayerEntity : Entity
	{
		public AccountID AccountID => GetAttributeValue(CoreAttributes.PlayerAccount, null);

		public bool IsAI => GetAttributeValue(TCAttributes.IsAIPlayer, false);

		/// <summary>
		/// A player entity reports itself as its own owner.
		/// </summary>
		public override PlayerEntity OwningPlayer => this;

		public PlayerEntity(Match m, AccountID accountID, string name) : base(m, name)
		{
			SetAttribute(CoreAttributes.PlayerAccount, accountID);
		}

		public PlayerEntity(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) { }
	}
}
