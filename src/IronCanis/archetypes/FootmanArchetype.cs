using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class FootmanArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(125);

        public FootmanArchetype() {
            this.archetypeID = archID;

            // Strength 1, against KnightArchetype's 2; like the other units shown, no OrderType is
            // set.
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.IronType, IronTypes.Footman);
        } // end of ctor
    } // end of class
} // end of namespace
