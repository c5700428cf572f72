/*
 * Defines a tides-of-battle archetype under ID 277 with Strength set explicitly to 0; the ArchID
 * attribute copies archetypeID after it is set.
 */
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.tidesOfBattle {
    public class TidesZeroStr : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(277);

        public TidesZeroStr() {
            this.archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.IronType, IronTypes.TidesOfBattle);
        } // end of ctor
    } // end of class
} // end of namespace
