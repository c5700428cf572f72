/*
 * Defines the plain raid order under ID 131: OrderType from ListUtil.Only(OrderTypes.Raid) and
 * IronType Order, with neither Strength nor HasStar set.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class RaidArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(131);

        public RaidArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.Raid).ToList());
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
