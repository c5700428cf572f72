/*
 * Builds the Martell vassal archetype under ID 327. It attaches the name and house, supply 4 and
 * score 1, footmen across four Dornish nodes, ships on two seas and a knight at Yronwood. It also
 * sets three track positions and a Sunspear garrison. No deck attribute is set.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.houseArchs.Vassals {
    public class HouseMartellVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(327);
        
        public HouseMartellVassal() {
            archetypeID = archID;

            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Martell + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Martell);

            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 1);
            // The four footmen go on four distinct nodes, and Yronwood also holds the single
            // knight set two lines below.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.SaltShore, IronNodeIndex.Sunspear, IronNodeIndex.Yronwood, IronNodeIndex.Starfall });
            // The East Summer Sea is listed twice, so the three ship entries cover two seas.
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.SeaOfDorne, IronNodeIndex.EastSummerSea, IronNodeIndex.EastSummerSea } );
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.Yronwood } );
            

            // Track values 3, 2 and 2 put this vassal in the middle of each track's range of 0 to
            // 5 used here.
            Has<int?>(IronAttributes.IronThroneSpot, 3);
            Has<int?>(IronAttributes.FiefdomSpot, 2);
            Has<int?>(IronAttributes.KingsCourtSpot, 2);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { SunspearGarrison.archID }.ToList());
        }
    }
}
