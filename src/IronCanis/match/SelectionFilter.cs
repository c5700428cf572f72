using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.json.events;

namespace IronCanis.match {
    /// <summary>
    /// Selection filters...filter the inbound selections.
    /// This filter is used to see if a custom selection is valid or if the selection should be dropped.
    /// </summary>
    public abstract class SelectionFilter
    {
        /// <summary>
        /// Decides whether this filter applies to the given event. GetAttributes supplies the
        /// attributes for that same event.
        /// </summary>
        public abstract bool IsValid(NetworkMessageEvent evt);
        public abstract IEnumerable<IAttribute> GetAttributes(NetworkMessageEvent evt);
    }
}
