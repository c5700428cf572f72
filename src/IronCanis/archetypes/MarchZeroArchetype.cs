/*
 * Defines a march order under ID 130 with Strength set explicitly to 0, unlike
 * VanillaMarchArchetype, which sets no Strength; OrderType is March and IronType is Order.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class MarchZeroArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(130);

        public MarchZeroArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.March).ToList());
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
