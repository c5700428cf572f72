/*
 * Builds the Stark side of the first tutorial game under ID 111. It keeps the full Stark house's
 * name, house, supply and score, and garrison. It starts with only two footmen, and its deck is
 * made of tutorial card archetypes. Starting ships and knights are never set here, unlike the full
 * Stark house.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs.Tutorial;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.houseArchs.Tutorial {
    public class Game1Stark : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(111);

        public Game1Stark() {
            archetypeID = archID;
            
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark.ToString()));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            
            // Supply 1 and score 2 match the full Stark house exactly.
            Has<int?>(IronAttributes.Supply, 1);
            Has<int?>(IronAttributes.Score, 2);
            
            // Both footmen start on Winterfell, giving two entries for a single node.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Winterfell, IronNodeIndex.Winterfell } );
            
            // Iron Throne 0 and king's court 0 sit against the Greyjoy tutorial's 1 on each, while
            // this fiefdom value of 1 sits against Greyjoy's 0.
            Has<int?>(IronAttributes.IronThroneSpot, 0);
            Has<int?>(IronAttributes.FiefdomSpot, 1);
            Has<int?>(IronAttributes.KingsCourtSpot, 0);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { WinterfellGarrison.archID }.ToList());
            // Each entry is the tutorial counterpart of a card in the full Stark deck, listed in
            // the same order.
            Has<List<ArchetypeID>>(IronAttributes.Deck, new[] {
                TutorialVanillaCatelynStark.archID, TutorialVanillaTheBlackfish.archID, TutorialVanillaSerRodrickCassel.archID, TutorialVanillaRooseBolton.archID, TutorialVanillaGreatjonUmber.archID,
                TutorialVanillaRobbStark.archID, TutorialVanillaEddardStark.archID
            }.ToList());
        }
    }
}
