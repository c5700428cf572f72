/*
 * Defines a march order under ID 137 that sets only OrderType, from
 * ListUtil.Only(OrderTypes.March), and IronType Order; every other march archetype here also sets
 * a Strength.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class VanillaMarchArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(137);

        public VanillaMarchArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.March).ToList());
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
