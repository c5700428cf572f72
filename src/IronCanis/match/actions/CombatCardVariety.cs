/*
 * Two combat sides; Attacking has the value 0 and Defending has 1.
 */
using Canis;
using Canis.attributes;
using IronCanis.data;
using IronCanis.data.constants;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
    public enum CombatCardVariety {
        Attacking,
        Defending
    }
}
