/*
 * Defines a factory of AbilityDefinition entities keyed by AbilityID, calling initializeEntities
 * whenever one is constructed.
 */
using Canis.entities;
using Canis.utils.ids;

namespace IronCanis.abilities {
    public partial class IronAbilityFactory : EntityFactory<AbilityID, AbilityDefinition> {
        public IronAbilityFactory() {
            initializeEntities();
        }
    }
}
