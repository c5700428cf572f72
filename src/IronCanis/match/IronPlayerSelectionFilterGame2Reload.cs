/*
 * Supplies a one-entry filter list holding only the Valyrian blade step, with first argument 4 and
 * a condition of three Stark units at Pyke. This is the same entry that ends
 * IronPlayerSelectionFilterGame2's list, and aiFilters is left empty.
 */
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.match;
using IronCanis.archetypes;
using IronCanis.archetypes.cardArchs;

namespace IronCanis.match
{
    public class IronPlayerSelectionFilterGame2Reload : IronPlayerSelectionFiltering
    {
        public IronPlayerSelectionFilterGame2Reload(Canis.Match m, string filterName) : base(m, filterName) { }

        public override void init()
        {
            List<SelectionFilter> fl = new List<SelectionFilter>
            {
                UseValyrianBlade(4, NumUnitsAt(FamilyHouses.Stark, IronNodeIndex.Pyke, 3)),
            };

            filters = fl;
            aiFilters = new List<SelectionFilter>();
        }
    }
}
