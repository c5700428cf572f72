/*
 * Defines a defense order under ID 331 with Strength 3, the highest of the defense archetypes
 * here, but without HasStar; OrderType comes from ListUtil.Only(OrderTypes.Defense) and IronType
 * is Order.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class DefenseThreeArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(331);

        public DefenseThreeArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.Defense).ToList());
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
