/*
 * Builds the Baratheon vassal archetype under ID 323. The constructor attaches a name built from
 * the house enum, supply 4 and score 1, and starting units around the Kingswood, Storm's End and
 * Dragonstone. It also sets ships on two seas, three track positions and a Dragonstone garrison.
 * No deck attribute is set.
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
    public class HouseBaratheonVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(323);
        
        public HouseBaratheonVassal() {
            archetypeID = archID;

            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Baratheon + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Baratheon);

            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 1);

            // One footman each goes to the Kingswood and Storm's End.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Kingswood, IronNodeIndex.StormsEnd });
            // Shipbreaker Bay is listed twice, so the three ship entries cover two sea nodes.
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.BlackwaterBay, IronNodeIndex.ShipbreakerBay, IronNodeIndex.ShipbreakerBay } );
            // Both knights start on Dragonstone, the node whose garrison is attached below.
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.Dragonstone, IronNodeIndex.Dragonstone } );
            

            // An Iron Throne value of 0 is the lowest position value used in these files.
            Has<int?>(IronAttributes.IronThroneSpot, 0);
            Has<int?>(IronAttributes.FiefdomSpot, 4);
            Has<int?>(IronAttributes.KingsCourtSpot, 3);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { DragonstoneGarrison.archID }.ToList());
        }
    }
}
