/*
 * Defines a tides-of-battle archetype under ID 273 with Strength 1 and Fortifications 1; it sets
 * archetypeID first, so the ArchID attribute stores 273.
 */
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.tidesOfBattle {
    public class TidesOneStrOneFort : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(273);

        public TidesOneStrOneFort() {
            this.archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.Fortifications, 1);
            Has(IronAttributes.IronType, IronTypes.TidesOfBattle);
        } // end of ctor
    } // end of class
} // end of namespace
