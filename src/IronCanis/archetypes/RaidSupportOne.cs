/*
 * Defines an order under ID 332 whose OrderType list holds two entries, Support then Raid, built
 * directly as a List rather than through ListUtil.Only; it also carries Strength 1 and IronType
 * Order.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class RaidSupportOneArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(332);

        public RaidSupportOneArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, new List<OrderTypes> {
                OrderTypes.Support, OrderTypes.Raid
            });
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
