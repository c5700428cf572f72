/*
 * Defines a tides-of-battle archetype under ID 276 with Strength 2 and no extra icons; the ArchID
 * attribute copies archetypeID after it is set.
 */
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.tidesOfBattle {
    public class TidesTwoStr : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(276);

        public TidesTwoStr() {
            this.archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.IronType, IronTypes.TidesOfBattle);
        } // end of ctor
    } // end of class
} // end of namespace
