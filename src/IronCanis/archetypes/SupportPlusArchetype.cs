/*
 * Defines a starred support order under ID 136: OrderType from ListUtil.Only(OrderTypes.Support),
 * HasStar true, Strength 1 and IronType Order; it differs from SupportArchetype by its ID, HasStar
 * and Strength.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class SupportPlusArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(136);

        public SupportPlusArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.Support).ToList());
            Has(IronAttributes.HasStar, true);
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
