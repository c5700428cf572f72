/*
 * Defines a tides-of-battle archetype under ID 275 with Strength 3 and no extra icons; the ArchID
 * attribute copies archetypeID after it is set.
 */
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.tidesOfBattle {
    public class TidesThreeStr : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(275);

        public TidesThreeStr() {
            this.archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.IronType, IronTypes.TidesOfBattle);
        } // end of ctor
    } // end of class
} // end of namespace
