/*
 * Defines a starred defense order under ID 124: OrderType from ListUtil.Only(OrderTypes.Defense),
 * Strength 2, HasStar true and IronType Order, which is one more Strength than DefenseArchetype.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class DefensePlusArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(124);

        public DefensePlusArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.Defense).ToList());
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.HasStar, true);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
