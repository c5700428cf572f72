/*
 * Defines a starred march order under ID 129: OrderType from ListUtil.Only(OrderTypes.March),
 * Strength 1, HasStar true and IronType Order; of the march archetypes here, only this one sets
 * HasStar.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class MarchPlusOneArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(129);

        public MarchPlusOneArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.March).ToList());
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.HasStar, true);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
