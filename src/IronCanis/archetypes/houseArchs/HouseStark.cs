/*
 * Builds the full Stark house archetype. The constructor stamps ID 118 on it. It then pairs
 * attribute keys with typed values through Has calls: the name, house, supply and score, starting
 * unit nodes, three track positions, a garrison and a seven-card deck. The static archID lets
 * other code name this house without building an instance.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.houseArchs {
    public class HouseStark : IronArchetype {
        /// <summary>
        /// The constructor assigns this same field, so the static ID and every instance both carry
        /// 118.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(118);

        public HouseStark() {
            archetypeID = archID;
            
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark.ToString()));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            
            // Supply 1 with score 2 is the reverse of the Tyrell house's 2 and 1.
            Has<int?>(IronAttributes.Supply, 1);
            Has<int?>(IronAttributes.Score, 2);
            
            // Footmen go on two nodes, one each at Winterfell and White Harbor, and Winterfell
            // also takes the single knight set below.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor });
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.TheShiveringSea } );
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.Winterfell });
            
            Has<int?>(IronAttributes.IronThroneSpot, 2);
            Has<int?>(IronAttributes.FiefdomSpot, 3);
            Has<int?>(IronAttributes.KingsCourtSpot, 1);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { WinterfellGarrison.archID }.ToList());
            // Seven card archetype IDs are collected into an array, and ToList turns it into the
            // List type the attribute expects.
            Has<List<ArchetypeID>>(IronAttributes.Deck, new[] {
                CatelynStark.archID, TheBlackfish.archID, SerRodrickCassel.archID, RooseBolton.archID, GreatjonUmber.archID,
                RobbStark.archID, EddardStark.archID
            }.ToList());
        }
    }
}
