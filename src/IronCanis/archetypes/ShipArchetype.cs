using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class ShipArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(133);

        public ShipArchetype() {
            this.archetypeID = archID;

            // Strength 1, the same as FootmanArchetype, so only IronType tells the two apart.
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.IronType, IronTypes.Ship);
        } // end of ctor
    } // end of class
} // end of namespace
