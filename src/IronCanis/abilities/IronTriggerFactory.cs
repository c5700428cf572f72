using Canis.entities;
using Canis.messages;
using Canis.triggers;
using Canis.utils.ids;

namespace IronCanis.abilities
{
	/// <summary>
	/// Special Entity Factory which maps EntityIDs to trigger constructors.
	/// </summary>
	public class IronTriggerFactory : EntityFactory<EntityID, TriggerDefinition>
	{

		//- Interface

		//- Lifecycle

		/// <summary>
		/// Default IronTriggerFactory.
		/// </summary>
		public IronTriggerFactory() : base()
		{
			// The override below registers nothing, so this factory maps no EntityIDs.
			initializeEntities();
		}

		/// <inherit />
		protected override void initializeEntities()
		{
		}
	}
}
