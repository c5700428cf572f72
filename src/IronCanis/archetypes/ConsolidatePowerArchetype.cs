/*
 * Defines the consolidate-power order under ID 121: the constructor sets an OrderType list built
 * from ListUtil.Only(OrderTypes.ConsolidatePower) and IronType Order, and sets no Strength.
 */
using System.Linq;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes {
    public class ConsolidatePowerArchetype : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(121);

        public ConsolidatePowerArchetype() {
            this.archetypeID = archID;

            Has(IronAttributes.OrderType, Utils.ListUtil.Only(OrderTypes.ConsolidatePower).ToList());
            Has(IronAttributes.IronType, IronTypes.Order);
        } // end of ctor
    } // end of class
} // end of namespace
