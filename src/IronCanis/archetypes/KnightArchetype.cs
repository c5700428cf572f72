using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class KnightArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(127);

        public KnightArchetype() {
            this.archetypeID = archID;

            // Strength 2, double FootmanArchetype's 1, and the only unit shown with a strength
            // above 1.
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.IronType, IronTypes.Knight);
        } // end of ctor
    } // end of class
} // end of namespace
