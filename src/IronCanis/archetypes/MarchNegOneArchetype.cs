/*
 * Defines a march order under ID 128 whose Strength is negative, -1; OrderType comes from
 * ListUtil.Only(OrderTypes.March) and IronType is Order, with no HasStar set.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class MarchNegOneArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(128);

        public MarchNegOneArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.March).ToList());
            Has(IronAttributes.Strength, -1);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
