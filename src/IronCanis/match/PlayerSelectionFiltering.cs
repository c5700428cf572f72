using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.json.events;

namespace IronCanis.match {
    /// <summary>
    /// This class is responsible for creating and holding the filters that are created
    /// to drop selections we don't want to actually bring down on the player.
    /// </summary>
    public class PlayerSelectionFiltering
    {
        public List<SelectionFilter> filters;
        public List<SelectionFilter> aiFilters;
        public Match match;

        public PlayerSelectionFiltering(Match m)
        {
            match = m;
        }

        /// <summary>
        /// This must run before either query below. Until then both lists are null, and Where
        /// throws on a null source.
        /// </summary>
        public virtual void init()
        {
            filters = new List<SelectionFilter>();
            aiFilters = new List<SelectionFilter>();
        }

        /// <summary>
        /// The result is lazy, so IsValid runs on enumeration and sees the match state and list
        /// contents at that time.
        /// </summary>
        public IEnumerable<SelectionFilter> GetValidSelectionfilter(NetworkMessageEvent evt)
        {
            return filters.Where(filter => filter.IsValid(evt));
        }

        public IEnumerable<SelectionFilter> GetValidAISelectionfilter(NetworkMessageEvent evt)
        {
            return aiFilters.Where(filter => filter.IsValid(evt));
        }
    }
}
