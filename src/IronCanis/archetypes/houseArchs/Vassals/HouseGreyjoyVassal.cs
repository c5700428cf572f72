/*
 * Builds the Greyjoy vassal archetype under ID 325. It attaches the name and house, supply 4 and
 * score 1, footmen and a knight around Pyke, and ships on two seas. It also sets three track
 * positions and the same Pyke garrison the Greyjoy tutorial uses. No deck attribute is set.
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
    public class HouseGreyjoyVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(325);
        
        public HouseGreyjoyVassal() {
            archetypeID = archID;

            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Greyjoy + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);

            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 1);

            // Pyke gets a footman here and also the single knight below, so it holds two unit
            // entries in total.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Pyke, IronNodeIndex.GreywaterWatch });
            // Four ship entries over two seas, two each in the Sunset Sea and Ironman's Bay, is
            // the largest starting fleet among the vassals shown.
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.SunsetSea, IronNodeIndex.SunsetSea, IronNodeIndex.IronmansBay, IronNodeIndex.IronmansBay });
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.Pyke });
            
            // A king's court value of 5 ties the highest position value set on any track in these
            // files.
            Has<int?>(IronAttributes.IronThroneSpot, 4);
            Has<int?>(IronAttributes.FiefdomSpot, 0);
            Has<int?>(IronAttributes.KingsCourtSpot, 5);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { PykeGarrison.archID }.ToList());
        }
    }
}
