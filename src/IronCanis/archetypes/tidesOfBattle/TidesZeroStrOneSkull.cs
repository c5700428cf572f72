/*
 * Defines a tides-of-battle archetype under ID 278 with Strength 0 and Skulls 1; it sets
 * archetypeID first, so the ArchID attribute stores 278.
 */
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.tidesOfBattle {
    public class TidesZeroStrOneSkull : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(278);

        public TidesZeroStrOneSkull() {
            this.archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.Skulls, 1);
            Has(IronAttributes.IronType, IronTypes.TidesOfBattle);
        } // end of ctor
    } // end of class
} // end of namespace
