/*
 * Builds the Tyrell vassal archetype under ID 329. It uses the full Tyrell house's score, track
 * positions and Highgarden garrison, with supply 4 and a larger starting force spread from
 * Highgarden to Oldtown. No deck attribute is set, unlike the full house.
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
    public class HouseTyrellVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(329);
        
        public HouseTyrellVassal() {
            archetypeID = archID;
            
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Tyrell + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Tyrell);

            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 1);
            
            // This extends the full Tyrell house's two footmen with a third at Three Towers.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Highgarden, IronNodeIndex.DornishMarches, IronNodeIndex.ThreeTowers } );
            // All three ship entries name the Redwyne Straits.
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.RedwyneStraits, IronNodeIndex.RedwyneStraits, IronNodeIndex.RedwyneStraits } );
            // The Dornish Marches gets a footman above and a knight here, and Oldtown gets only a
            // knight.
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.DornishMarches, IronNodeIndex.Oldtown } );

            Has<int?>(IronAttributes.IronThroneSpot, 5);
            Has<int?>(IronAttributes.FiefdomSpot, 1);
            Has<int?>(IronAttributes.KingsCourtSpot, 4);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { HighGardenGarrison.archID }.ToList());
        }
    }
}
