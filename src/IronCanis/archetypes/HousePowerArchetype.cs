using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class HousePowerArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(126);

        public HousePowerArchetype() {
            this.archetypeID = archID;

            // Only IronType is set here: no Strength, no OrderType and no ArchID attribute.
            Has(IronAttributes.IronType, IronTypes.Power);
        } // end of ctor
    } // end of class
} // end of namespace
