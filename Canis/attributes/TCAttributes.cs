/*
 * Declares the framework's shared attribute definitions as static fields, each with a fixed
 * numeric key, and lists each group through its DefinitionsList. TCAttributes uses keys 100 to 105
 * and CoreAttributes keys 1 and 2, so the two groups don't collide.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils.localization;

namespace Canis.attributes
{
	/// <summary>Attributes the framework's own code and every game share.</summary>
	public class TCAttributes
	{
		public static readonly AttributeDefinition<LocalizableText> Name = new AttributeDefinition<LocalizableText>(100);
		public static readonly AttributeDefinition<LocalizableText> Description = new AttributeDefinition<LocalizableText>(101);
		public static readonly AttributeDefinition<List<ArchetypeID>> NeighborArchs = new AttributeDefinition<List<ArchetypeID>>(102);
		public static readonly AttributeDefinition<List<EntityID>> NeighborEntities = new AttributeDefinition<List<EntityID>>(103);
		public static readonly AttributeDefinition<int?> OnTurn = new AttributeDefinition<int?>(104);
		/// <summary>
		/// Nullable, and PlayerEntity.IsAI reads it with false as the fallback value.
		/// </summary>
		public static readonly AttributeDefinition<bool?> IsAIPlayer = new AttributeDefinition<bool?>(105);

		/// <summary>
		/// Builds a new array on each call; a definition added above is listed only once it is also
		/// added here.
		/// </summary>
		public static IEnumerable<IAttributeDefinition> DefinitionsList() => new IAttributeDefinition[] { Name, Description, NeighborArchs, NeighborEntities, OnTurn, IsAIPlayer };
	}

	/// <summary>Attributes the framework keeps on entities for itself.</summary>
	public class CoreAttributes
	{
		public static readonly AttributeDefinition<AccountID> PlayerAccount = new AttributeDefinition<AccountID>(1);
		public static readonly AttributeDefinition<EntityID> OwnerID = new AttributeDefinition<EntityID>(2);

		public static IEnumerable<IAttributeDefinition> DefinitionsList() => new IAttributeDefinition[] { PlayerAccount, OwnerID };
	}
}
