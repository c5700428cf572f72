/*
 * Sets a two-entry filter list: an AssignOrders step at Winterfell with a null archetype ID and
 * the True() condition, then ClearChoices for the AssignOrders action, both under first argument
 * 1; aiFilters stays empty.
 */
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.match;
using IronCanis.archetypes;

namespace IronCanis.match
{
    public class IronPlayerSelectionFilterGame3 : IronPlayerSelectionFiltering
    {
        public IronPlayerSelectionFilterGame3(Canis.Match m, string filterName) : base(m, filterName) { }

        public override void init()
        {
            List<SelectionFilter> fl = new List<SelectionFilter>
            {
                // A
                AssignOrders(1, IronNodeIndex.Winterfell, null, True(), true),
                ClearChoices(1, "IronCanis.match.actions.AssignOrders"),
            };

            filters = fl;
            aiFilters = new List<SelectionFilter>();
        }
    }
}
