/*
 * Builds the Lannister vassal archetype under ID 326. It attaches the name and house, supply 4 and
 * score 1, starting units around Lannisport, Riverrun and Stoney Sept, and a fleet in The Golden
 * Sound. It also sets three track positions and a Lannisport garrison. No deck attribute is set.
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
    public class HouseLannisterVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(326);
        
        public HouseLannisterVassal() {
            archetypeID = archID;

            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Lannister + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Lannister);

            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 1);
            
            // Lannisport is listed twice and Riverrun once, so three footman entries cover two
            // nodes, and Riverrun also gets a knight below.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Lannisport, IronNodeIndex.Lannisport, IronNodeIndex.Riverrun });
            // All three ship entries name The Golden Sound.
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.TheGoldenSound, IronNodeIndex.TheGoldenSound, IronNodeIndex.TheGoldenSound });
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.StoneySept, IronNodeIndex.Riverrun } );


            Has<int?>(IronAttributes.IronThroneSpot, 1);
            // Fiefdom 5 shares the top value with the Tyrell Iron Throne 5 and the Greyjoy king's
            // court 5.
            Has<int?>(IronAttributes.FiefdomSpot, 5);
            Has<int?>(IronAttributes.KingsCourtSpot, 0);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { LannisportGarrison.archID }.ToList());
        }
    }
}
