/*
 * Defines a Greyjoy setup in the tutorial namespace, which is why it also imports the tutorial
 * card archetypes. It follows the campaign pattern: an archetype ID, then Has calls for the name,
 * house, supply, score, starting units, spots, garrison and deck. Here IronThroneSpot and
 * FiefdomSpot are both 0 and KingsCourtSpot is 1, the reverse of Game2Stark's 1, 1 and 0, so the
 * two tutorial houses differ on every track.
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
    public class Game2Greyjoy : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(112);

        public Game2Greyjoy()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Greyjoy.ToString()));

            Has(IronAttributes.House, FamilyHouses.Greyjoy);

            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.GreywaterWatch, IronNodeIndex.Pyke });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.SunsetSea });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Pyke });
            Has(IronAttributes.IronThroneSpot, 0);
            Has(IronAttributes.FiefdomSpot, 0);
            Has(IronAttributes.KingsCourtSpot, 1);

            Has(IronAttributes.GarrisonID, ListUtil.Only(PykeGarrison.archID).ToList());

            // BalonGreyjoy is the only entry without the TutorialVanilla prefix; the other six
            // come from the tutorial card set.
            Has(IronAttributes.Deck, new List<ArchetypeID> {
				TutorialVanillaAeronDamphair.archID,
                TutorialVanillaDagmerCleftjaw.archID,
                TutorialVanillaAshaGreyjoy.archID,
                BalonGreyjoy.archID,
                TutorialVanillaTheonGreyjoy.archID,
                TutorialVanillaVictarionGreyjoy.archID,
                TutorialVanillaEuronCrowsEye.archID
            });

        }
    }
}
