/*
 * Defines the Stark side of the tutorial game, set through Has calls like the other house setups.
 * Its only starting units are footmen, with no ships or knights recorded. Its deck pairs
 * CatelynStark with six TutorialVanilla card IDs. Supply 1 and score 2 match the campaign Stark
 * setups.
 */
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.Tutorial;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils;
using Canis.utils.ids;
using Canis.utils.localization;
using Utils;
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.archetypes.houseArchs.Tutorial
{
    public class Game2Stark : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(113);

        public Game2Stark()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark.ToString()));

            Has(IronAttributes.House, FamilyHouses.Stark);

            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.Score, 2);
            // Winterfell is listed twice, so the array carries two entries for the same node.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Winterfell, IronNodeIndex.Winterfell });
            Has(IronAttributes.IronThroneSpot, 1);
            Has(IronAttributes.FiefdomSpot, 1);
            Has(IronAttributes.KingsCourtSpot, 0);

            Has(IronAttributes.GarrisonID, ListUtil.Only(WinterfellGarrison.archID).ToList());

            Has(IronAttributes.Deck, new List<ArchetypeID> {
                CatelynStark.archID,
                TutorialVanillaTheBlackfish.archID,
                TutorialVanillaSerRodrickCassel.archID,
                TutorialVanillaRooseBolton.archID,
                TutorialVanillaGreatjonUmber.archID,
                TutorialVanillaRobbStark.archID,
                TutorialVanillaEddardStark.archID
            });
        }
    }
}
