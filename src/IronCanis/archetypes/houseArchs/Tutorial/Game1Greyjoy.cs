/*
 * Builds the Greyjoy side of the first tutorial game under ID 110. It uses the same attribute
 * kinds as a full house, but its deck holds tutorial card archetypes. Its starting units sit on
 * mainland nodes such as Seagard, Flint's Finger and Riverrun. The constructor sets no
 * StartingShips attribute, so this archetype carries footmen and knights only.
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
    public class Game1Greyjoy : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(110);

        public Game1Greyjoy() {
            archetypeID = archID;
            
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Greyjoy.ToString()));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            
            Has<int?>(IronAttributes.Supply, 2);
            Has<int?>(IronAttributes.Score, 1);
            
            // Seagard is listed twice, so the three footman entries cover only two distinct nodes.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Seagard, IronNodeIndex.Seagard, IronNodeIndex.FlintsFinger } );
            // Flint's Finger receives both a footman and a knight, and Riverrun receives only a
            // knight.
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.FlintsFinger, IronNodeIndex.Riverrun } );
            
            // Iron Throne 1, fiefdom 0 and king's court 1 differ from the Greyjoy vassal's 4, 0
            // and 5.
            Has<int?>(IronAttributes.IronThroneSpot, 1);
            Has<int?>(IronAttributes.FiefdomSpot, 0);
            Has<int?>(IronAttributes.KingsCourtSpot, 1);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { PykeGarrison.archID }.ToList());
            // All seven deck entries come from the tutorial card namespace imported above, not
            // from the regular card archetypes.
            Has<List<ArchetypeID>>(IronAttributes.Deck, new[] {
                TutorialVanillaAeronDamphair.archID, TutorialVanillaDagmerCleftjaw.archID, TutorialVanillaAshaGreyjoy.archID, TutorialVanillaBalonGreyjoy.archID, TutorialVanillaTheonGreyjoy.archID,
                TutorialVanillaVictarionGreyjoy.archID, TutorialEuronCrowsEye.archID
            }.ToList());
        }
    }
}
