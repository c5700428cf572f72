/*
 * Builds the Stark vassal archetype under ID 328. It shares the full Stark house's score of 2, its
 * three track positions and its Winterfell garrison, but uses supply 4 and a larger starting
 * force. It attaches no deck, like the other vassals.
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
    public class HouseStarkVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(328);
        
        public HouseStarkVassal() {
            archetypeID = archID;

            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);

            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 2);
            
            // Winterfell appears twice, plus Castle Black and Karhold, so the four footman entries
            // cover three nodes.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Winterfell, IronNodeIndex.Winterfell, IronNodeIndex.CastleBlack, IronNodeIndex.Karhold});
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.TheShiveringSea } );
            // The knights go to White Harbor and Moat Cailin rather than Winterfell, where the
            // full Stark house places its knight.
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.WhiteHarbor, IronNodeIndex.MoatCailin } );

            // These three positions, 2, 3 and 1, equal the full Stark house's values.
            Has<int?>(IronAttributes.IronThroneSpot, 2);
            Has<int?>(IronAttributes.FiefdomSpot, 3);
            Has<int?>(IronAttributes.KingsCourtSpot, 1);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { WinterfellGarrison.archID }.ToList());
        }
    }
}
