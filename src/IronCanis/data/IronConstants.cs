/*
 * Holds fixed game tables and works out which map regions a computer-controlled house aims for.
 * GetValidTargets checks scenario overrides first. Otherwise it picks one of six house-keyed maps
 * by the expansion flag and the difficulty. Each map is built from an ordered seven-entry list per
 * house by keeping the first 3, the first 5 or all 7 entries, so the order of a list decides which
 * regions the lower difficulties keep. Every table is built once, when the type is first used.
 * Every caller shares it, and readonly fixes only the reference, so editing a list's contents
 * changes it for all later readers.
 */
using System.Collections.Generic;
using System.Linq;
using IronCanis.networking.protobuf;
using Utils;

namespace IronCanis.data {
    
    public static class IronConstants
    {
        public const int MaxShips = 6; //number of ships a noble house has in total
        public const int MaxFootman = 10;//number of footman a noble house has in total
        public const int MaxKnights = 5;//number of knights a noble house has in total
        public const int MaxSiegeEngines = 2;//number of siege engines in total
        public const int MaxHousePower = 15;
        public const int StartingPower = 5;
        public const int MaxVassalPower = 20;
       
        /// <summary>
        /// Seven entries rising in steps of 2, so index i holds 2 * i: index 3 gives 6, and index 6
        /// gives 12.
        /// </summary>
        public static readonly List<int> WildlingDefaultData = new List<int>()
        {
            0,
            2,
            4,
            6,
            8,
            10,
            12
        };
        
        /// <summary>
        /// Keys run from 0 to 6, and any other key makes the indexer throw KeyNotFoundException.
        /// The lists grow from two entries at key 0 to five at key 6, and within each list the
        /// values never rise, e.g. key 5 is 4, 3, 2, 2.
        /// </summary>
        public static readonly Dictionary<int, List<int>> SupplyDefaultData = new Dictionary<int, List<int>>()
        {
            {0, new List<int> {2,2}},
            {1, new List<int> {3,2}},
            {2, new List<int> {3,2,2}},
            {3, new List<int> {3,2,2,2}},
            {4, new List<int> {3,3,2,2}},
            {5, new List<int> {4,3,2,2}},
            {6, new List<int> {4,3,2,2,2}}
        };

        /// <summary>
        /// Six values that never rise from one index to the next, ending in two zeros.
        /// </summary>
        public static readonly List<int> KingsCourtData = new List<int>()
        {
            3,
            3,
            2,
            1,
            0,
            0
        };
        
        /// <summary>
        /// The same length as KingsCourtData, so indexes 0 to 5 are valid for both. At each index
        /// its value is equal to or lower than the one in KingsCourtData.
        /// </summary>
        public static readonly List<int> KingsCourtDataSmall = new List<int>()
        {
            3,
            2,
            1,
            0,
            0,
            0
        };

        /// <summary>
        /// Always returns a list. Scenario results are new lists on each call, but the difficulty
        /// paths return the list stored in a shared map, so a caller that changes it alters the
        /// table itself.
        /// </summary>
        public static List<IronNodeIndex> GetValidTargets(FamilyHouses house, int difficulty, string scenarioID, bool danceWithDragonsExpansion)
        {
            // A scenario override wins over both the difficulty and the expansion flag.
            switch (scenarioID)
            {
                // Campaign03 gives every house, Stark and Arryn included, the single target
                // KingsLanding.
                case "Campaign03":
                    return ListUtil.Only(IronNodeIndex.KingsLanding).ToList();
                case "Campaign04":
                    // Only four houses have a fixed Campaign04 target. For example, Greyjoy gets
                    // just SearoadMarches.
                    switch (house)
                    {
                        case FamilyHouses.Martell:
                            return ListUtil.Only(IronNodeIndex.Oldtown).ToList();
                        case FamilyHouses.Greyjoy:
                            return ListUtil.Only(IronNodeIndex.SearoadMarches).ToList();
                        case FamilyHouses.Lannister:
                            return ListUtil.Only(IronNodeIndex.Highgarden).ToList();
                        case FamilyHouses.Baratheon:
                            return ListUtil.Only(IronNodeIndex.TheReach).ToList();
                    }
                    // Stark, Tyrell and Arryn in Campaign04, and every other scenario ID, fall
                    // through to the normal difficulty maps.
                    break;
            }

            // The expansion flag switches to the ADWD lists, which are a separate set of seven
            // regions per house, not an extension of the base lists.
            if (danceWithDragonsExpansion)
            {
                if (difficulty == (int)IronAIPlayer.Types.Difficulty.Easy)
                {
                    return ADWDEasyDifficultyMap[house];
                }
                else if (difficulty == (int)IronAIPlayer.Types.Difficulty.Medium)
                {
                    return ADWDMediumDifficultyMap[house];
                }
                // Any value other than Easy or Medium, including out-of-range numbers, gets the
                // full Hard list. A house missing from a map throws KeyNotFoundException.
                return ADWDHardDifficultyMap[house];
            }
            if (difficulty == (int)IronAIPlayer.Types.Difficulty.Easy)
            {
                return EasyDifficultyMap[house];
            }
            else if (difficulty == (int)IronAIPlayer.Types.Difficulty.Medium)
            {
                return MediumDifficultyMap[house];
            }
            return HardDifficultyMap[house];
        }

        /// <summary>
        /// Order matters: Easy keeps the first three entries (Winterfell, WhiteHarbor, MoatCailin)
        /// and Medium the first five, so a region added at the end appears only on Hard.
        /// </summary>
        public static readonly List<IronNodeIndex> StarkSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Winterfell,
            IronNodeIndex.WhiteHarbor,
            IronNodeIndex.MoatCailin,
            IronNodeIndex.Seagard,
            IronNodeIndex.TheEyrie,
            IronNodeIndex.Riverrun,
            IronNodeIndex.Harrenhal
        };

        public static readonly List<IronNodeIndex> BaratheonSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Dragonstone,
            IronNodeIndex.StormsEnd,
            IronNodeIndex.TheReach,
            IronNodeIndex.CrackclawPoint,
            IronNodeIndex.Harrenhal,
            IronNodeIndex.Riverrun
        };

        public static readonly List<IronNodeIndex> LannisterSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Lannisport,
            IronNodeIndex.Seagard,
            IronNodeIndex.Riverrun,
            IronNodeIndex.Harrenhal,
            IronNodeIndex.TheReach,
            IronNodeIndex.Highgarden,
            IronNodeIndex.MoatCailin
        };

        public static readonly List<IronNodeIndex> GreyjoySpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.FlintsFinger,
            IronNodeIndex.Seagard,
            IronNodeIndex.Riverrun,
            IronNodeIndex.Harrenhal,
            IronNodeIndex.Lannisport,
            IronNodeIndex.Highgarden,
            IronNodeIndex.MoatCailin
        };

        public static readonly List<IronNodeIndex> MartellSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Sunspear,
            IronNodeIndex.Starfall,
            IronNodeIndex.Yronwood,
            IronNodeIndex.StormsEnd,
            IronNodeIndex.Oldtown,
            IronNodeIndex.Highgarden,
            IronNodeIndex.TheReach
        };

        public static readonly List<IronNodeIndex> TyrellSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Oldtown,
            IronNodeIndex.Highgarden,
            IronNodeIndex.TheReach,
            IronNodeIndex.Yronwood,
            IronNodeIndex.Starfall,
            IronNodeIndex.Riverrun,
            IronNodeIndex.Lannisport
        };

        /// <summary>
        /// Hard maps each house to the very same list object as its special-targets field, not a
        /// copy. Arryn gets an empty list, so a difficulty-based lookup for Arryn yields no
        /// targets.
        /// </summary>
        public static readonly Dictionary<FamilyHouses, List<IronNodeIndex>> HardDifficultyMap = new Dictionary<FamilyHouses, List<IronNodeIndex>>()
        {
            {FamilyHouses.Stark, StarkSpecialTargets},
            {FamilyHouses.Baratheon, BaratheonSpecialTargets},
            {FamilyHouses.Greyjoy, GreyjoySpecialTargets},
            {FamilyHouses.Lannister, LannisterSpecialTargets},
            {FamilyHouses.Martell, MartellSpecialTargets},
            {FamilyHouses.Tyrell, TyrellSpecialTargets},
            {FamilyHouses.Arryn, new List<IronNodeIndex>()}
        };

        /// <summary>
        /// Static initializers run in textual order, so the target lists must be declared above
        /// these maps. Otherwise Take would read a null field and type initialization would fail.
        /// </summary>
        public static readonly Dictionary<FamilyHouses, List<IronNodeIndex>> MediumDifficultyMap = new Dictionary<FamilyHouses, List<IronNodeIndex>>()
        {
            {FamilyHouses.Stark, StarkSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Baratheon, BaratheonSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Greyjoy, GreyjoySpecialTargets.Take(5).ToList()},
            {FamilyHouses.Lannister, LannisterSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Martell, MartellSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Tyrell, TyrellSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Arryn, new List<IronNodeIndex>()}
        };

        /// <summary>
        /// Take(3).ToList() copies the first three entries once, at type initialization. Later
        /// edits to a special-targets list reach the Hard map but not this one.
        /// </summary>
        public static readonly Dictionary<FamilyHouses, List<IronNodeIndex>> EasyDifficultyMap = new Dictionary<FamilyHouses, List<IronNodeIndex>>()
        {
            {FamilyHouses.Stark, StarkSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Baratheon, BaratheonSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Greyjoy, GreyjoySpecialTargets.Take(3).ToList()},
            {FamilyHouses.Lannister, LannisterSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Martell, MartellSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Tyrell, TyrellSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Arryn, new List<IronNodeIndex>()}
        };

        /// <summary>
        /// Easy keeps Winterfell, MoatCailin and WhiteHarbor from this list, and Medium adds
        /// Seagard and Riverrun.
        /// </summary>
        public static readonly List<IronNodeIndex> ADWDStarkSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Winterfell,
            IronNodeIndex.MoatCailin,
            IronNodeIndex.WhiteHarbor,
            IronNodeIndex.Seagard,
            IronNodeIndex.Riverrun,
            IronNodeIndex.TheEyrie,
            IronNodeIndex.Dragonstone
        };

        public static readonly List<IronNodeIndex> ADWDBaratheonSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Dragonstone,
            IronNodeIndex.StormsEnd,
            IronNodeIndex.Winterfell,
            IronNodeIndex.WhiteHarbor,
            IronNodeIndex.Kingswood,
            IronNodeIndex.KingsLanding,
            IronNodeIndex.CrackclawPoint
        };

        public static readonly List<IronNodeIndex> ADWDLannisterSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Riverrun,
            IronNodeIndex.Lannisport,
            IronNodeIndex.KingsLanding,
            IronNodeIndex.IronmansBay,
            IronNodeIndex.TheReach,
            IronNodeIndex.Highgarden,
            IronNodeIndex.Seagard
        };

        public static readonly List<IronNodeIndex> ADWDGreyjoySpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Pyke,
            IronNodeIndex.Seagard,
            IronNodeIndex.IronmansBay,
            IronNodeIndex.Highgarden,
            IronNodeIndex.Starfall,
            IronNodeIndex.Winterfell,
            IronNodeIndex.Yronwood
        };

        public static readonly List<IronNodeIndex> ADWDMartellSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Sunspear,
            IronNodeIndex.Yronwood,
            IronNodeIndex.Starfall,
            IronNodeIndex.StormsEnd,
            IronNodeIndex.TheReach,
            IronNodeIndex.Highgarden,
            IronNodeIndex.KingsLanding
        };

        public static readonly List<IronNodeIndex> ADWDTyrellSpecialTargets = new List<IronNodeIndex>()
        {
            IronNodeIndex.Oldtown,
            IronNodeIndex.Highgarden,
            IronNodeIndex.TheReach,
            IronNodeIndex.Dragonstone,
            IronNodeIndex.KingsLanding,
            IronNodeIndex.Yronwood,
            IronNodeIndex.StormsEnd
        };
        
        /// <summary>
        /// The same prefix rule as the base maps: three entries per house, with Arryn empty.
        /// </summary>
        public static readonly Dictionary<FamilyHouses, List<IronNodeIndex>> ADWDEasyDifficultyMap = new Dictionary<FamilyHouses, List<IronNodeIndex>>()
        {
            {FamilyHouses.Stark, ADWDStarkSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Baratheon, ADWDBaratheonSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Greyjoy, ADWDGreyjoySpecialTargets.Take(3).ToList()},
            {FamilyHouses.Lannister, ADWDLannisterSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Martell, ADWDMartellSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Tyrell, ADWDTyrellSpecialTargets.Take(3).ToList()},
            {FamilyHouses.Arryn, new List<IronNodeIndex>()}
        };

        public static readonly Dictionary<FamilyHouses, List<IronNodeIndex>> ADWDMediumDifficultyMap = new Dictionary<FamilyHouses, List<IronNodeIndex>>()
        {
            {FamilyHouses.Stark, ADWDStarkSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Baratheon, ADWDBaratheonSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Greyjoy, ADWDGreyjoySpecialTargets.Take(5).ToList()},
            {FamilyHouses.Lannister, ADWDLannisterSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Martell, ADWDMartellSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Tyrell, ADWDTyrellSpecialTargets.Take(5).ToList()},
            {FamilyHouses.Arryn, new List<IronNodeIndex>()}
        };

        /// <summary>
        /// Like the base Hard map, this holds the ADWD list objects themselves.
        /// </summary>
        public static readonly Dictionary<FamilyHouses, List<IronNodeIndex>> ADWDHardDifficultyMap = new Dictionary<FamilyHouses, List<IronNodeIndex>>()
        {
            {FamilyHouses.Stark, ADWDStarkSpecialTargets},
            {FamilyHouses.Baratheon, ADWDBaratheonSpecialTargets},
            {FamilyHouses.Greyjoy, ADWDGreyjoySpecialTargets},
            {FamilyHouses.Lannister, ADWDLannisterSpecialTargets},
            {FamilyHouses.Martell, ADWDMartellSpecialTargets},
            {FamilyHouses.Tyrell, ADWDTyrellSpecialTargets},
            {FamilyHouses.Arryn, new List<IronNodeIndex>()}
        };
    }
}
