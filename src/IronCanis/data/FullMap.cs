/*
 * A static ordered list of the map node archetype IDs that make up the full board. It has 50
 * entries with no repeats and mixes land and sea nodes. The list is public and mutable, so edits
 * through any reference are seen everywhere.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using IronCanis.archetypes.mapArchs;

namespace IronCanis.data
{
    public static class FullMap
    {
        public static List<ArchetypeID> nodes = new List<ArchetypeID>
        {
            BayofIceMapNode.archID,
            CastleBlackMapNode.archID,
            TheShiveringSeaMapNode.archID,
            KarholdMapNode.archID,
            WinterfellMapNode.archID,
            TheStonyShoreMapNode.archID,
            WhiteHarborMapNode.archID,
            WidowsWatchMapNode.archID,
            TheNarrowSeaMapNode.archID,
            SunsetSeaMapNode.archID,
            FlintsFingerMapNode.archID,
            GreywaterWatchMapNode.archID,
            MoatCailinMapNode.archID,
            IronmansBayMapNode.archID,
            PykeMapNode.archID,
            SeagardMapNode.archID,
            TheTwinsMapNode.archID,
            TheFingersMapNode.archID,
            TheGoldenSoundMapNode.archID,
            LannisportMapNode.archID,
            RiverrunMapNode.archID,
            TheMountainsoftheMoonMapNode.archID,
            TheEyrieMapNode.archID,
            SearoadMarchesMapNode.archID,
            StoneySeptMapNode.archID,
            HarrenhalMapNode.archID,
            CrackclawPointMapNode.archID,
            ShipbreakerBayMapNode.archID,
            BlackwaterBayMapNode.archID,
            DragonstoneMapNode.archID,
            BlackwaterMapNode.archID,
            KingsLandingMapNode.archID,
            HighgardenMapNode.archID,
            TheReachMapNode.archID,
            KingswoodMapNode.archID,
            OldtownMapNode.archID,
            DornishMarchesMapNode.archID,
            TheBonewayMapNode.archID,
            StormsEndMapNode.archID,
            EastSummerSeaMapNode.archID,
            SeaofDorneMapNode.archID,
            RedwyneStraightsMapNode.archID,
            ThreeTowersMapNode.archID,
            PrincesPassMapNode.archID,
            TheArborMapNode.archID,
            StarfallMapNode.archID,
            YronwoodMapNode.archID,
            SaltShoreMapNode.archID,
            SunspearMapNode.archID,
            WestSummerSeaMapNode.archID
        };
    }
}
