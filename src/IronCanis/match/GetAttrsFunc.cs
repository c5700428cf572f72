/*
 * Delegate type that maps a network message event to a sequence of attributes.
 */
using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.json.events;

namespace IronCanis.match
{
    public delegate IEnumerable<IAttribute> GetAttrsFunc(NetworkMessageEvent evt);
}
