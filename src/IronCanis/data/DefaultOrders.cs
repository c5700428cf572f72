/*
 * Fixed lists of order archetype IDs, each standing for one set of order tokens; a repeated ID
 * means another token of that kind. The lists are public, mutable and static, so a change made
 * through any reference affects every later reader.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using IronCanis.archetypes;

namespace IronCanis.data
{
    public static class DefaultOrders
    {
        /// <summary>
        /// The standard set has 15 tokens, three each of consolidate power, defense, march, raid
        /// and support. In each group one token is a plus variant, and the march group is zero,
        /// minus-one and plus-one.
        /// </summary>
        public static List<ArchetypeID> orders = new List<ArchetypeID>
        {
            ConsolidatePowerArchetype.archID,
            ConsolidatePowerArchetype.archID,
            ConsolidatePowerPlusArchetype.archID,
            DefenseArchetype.archID,
            DefenseArchetype.archID,
            DefensePlusArchetype.archID,
            MarchZeroArchetype.archID,
            MarchNegOneArchetype.archID,
            MarchPlusOneArchetype.archID,
            RaidArchetype.archID,
            RaidArchetype.archID,
            RaidPlusArchetype.archID,
            SupportArchetype.archID,
            SupportArchetype.archID,
            SupportPlusArchetype.archID
        };

        /// <summary>
        /// Same 15-token shape as the standard set, but every token is the plain kind and the
        /// marches are VanillaMarch.
        /// </summary>
        public static List<ArchetypeID> tutorialOne = new List<ArchetypeID>
        {
            ConsolidatePowerArchetype.archID,
            ConsolidatePowerArchetype.archID,
            ConsolidatePowerArchetype.archID,
            DefenseArchetype.archID,
            DefenseArchetype.archID,
            DefenseArchetype.archID,
            VanillaMarchArchetype.archID,
            VanillaMarchArchetype.archID,
            VanillaMarchArchetype.archID,
            RaidArchetype.archID,
            RaidArchetype.archID,
            RaidArchetype.archID,
            SupportArchetype.archID,
            SupportArchetype.archID,
            SupportArchetype.archID
        };

        /// <summary>
        /// Identical to tutorialOne except that one consolidate power token is the plus variant.
        /// </summary>
        public static List<ArchetypeID> tutorialTwo = new List<ArchetypeID>
        {
            ConsolidatePowerArchetype.archID,
            ConsolidatePowerArchetype.archID,
            ConsolidatePowerPlusArchetype.archID,
            DefenseArchetype.archID,
            DefenseArchetype.archID,
            DefenseArchetype.archID,
            VanillaMarchArchetype.archID,
            VanillaMarchArchetype.archID,
            VanillaMarchArchetype.archID,
            RaidArchetype.archID,
            RaidArchetype.archID,
            RaidArchetype.archID,
            SupportArchetype.archID,
            SupportArchetype.archID,
            SupportArchetype.archID
        };

        /// <summary>
        /// Four tokens of combined or numbered kinds, distinct from the player sets above.
        /// </summary>
        public static List<ArchetypeID> vassalOrders = new List<ArchetypeID>
        {
            DefenseThreeArchetype.archID,
            RaidSupportOneArchetype.archID,
            DefenseOneMusterArchetype.archID,
            MarchZeroArchetype.archID
        };
    }
}
