/*
 * Defines the tides-of-battle cards as a single shared static list of 24 archetype IDs, where each
 * repeated ID counts as a separate card.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using IronCanis.archetypes.tidesOfBattle;

namespace IronCanis.data {
    public static class TidesOfBattleCards {
        /// <summary>
        /// Counts per ID: four TidesOneStrOneFort, four TidesOneStrOneSword, two TidesThreeStr,
        /// four TidesTwoStr, eight TidesZeroStr and two TidesZeroStrOneSkull, giving 4+4+2+4+8+2 =
        /// 24.
        /// </summary>
        public static List<ArchetypeID> tides = new List<ArchetypeID>() {
            TidesOneStrOneFort.archID,
            TidesOneStrOneFort.archID,
            TidesOneStrOneFort.archID,
            TidesOneStrOneFort.archID,
            TidesOneStrOneSword.archID,
            TidesOneStrOneSword.archID,
            TidesOneStrOneSword.archID,
            TidesOneStrOneSword.archID,
            TidesThreeStr.archID,
            TidesThreeStr.archID,
            TidesTwoStr.archID,
            TidesTwoStr.archID,
            TidesTwoStr.archID,
            TidesTwoStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStr.archID,
            TidesZeroStrOneSkull.archID,
            TidesZeroStrOneSkull.archID
        };
    }
}
