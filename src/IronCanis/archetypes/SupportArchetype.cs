/*
 * Defines the plain support order under ID 135: OrderType from ListUtil.Only(OrderTypes.Support)
 * and IronType Order, with no Strength set, unlike the Strength 1 on SupportPlusArchetype.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class SupportArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(135);

        public SupportArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.Support).ToList());
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
