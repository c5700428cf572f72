using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class SiegeEngineArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(134);

        public SiegeEngineArchetype() {
            this.archetypeID = archID;

            // No Strength is set here, unlike every other unit archetype shown.
            Has(IronAttributes.IronType, IronTypes.SiegeEngine);
        } // end of ctor
    } // end of class
} // end of namespace
