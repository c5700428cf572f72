/*
 * Sets up a Baratheon house archetype for the tutorial folder as constant data. The constructor
 * assigns the static ID, then records through Has the name from the enum, supply, score, footmen,
 * ships, knights, one power token, the three track spots, two garrisons and seven unprefixed card
 * IDs. The garrison list mixes a neutral token with an ADWD-prefixed one, while the deck uses only
 * base card archetypes.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.archetypes.neutralForceTokens;
using Utils;
using IronCanis.archetypes.cardArchs;

namespace IronCanis.archetypes.houseArchs.C3TutorialWithStartingValyria
{
    public class TutorialDWDWithNormalStartingBaratheon : IronArchetype
    {
        /// <summary>
        /// Static ID 343, one of three consecutive IDs (343 to 345) used by the tutorial house
        /// files shown.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(343);

        public TutorialDWDWithNormalStartingBaratheon() : base()
        {
            archetypeID = archID;
            Has(TCAttributes.Name, new Canis.utils.localization.LocalizableText(FamilyHouses.Baratheon.ToString()));
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            // Supply 1 is the smallest supply value among all the houses defined here.
            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.Score, 2);
            // CastleBlack is listed twice among footmen and once more among knights. The four
            // footman entries cover three nodes.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {
                IronNodeIndex.CastleBlack, IronNodeIndex.CastleBlack, IronNodeIndex.Karhold, IronNodeIndex.StormsEnd
            });
            // TheShiveringSea is listed twice, so both ship entries sit on one sea node.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.TheShiveringSea, IronNodeIndex.TheShiveringSea });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Dragonstone, IronNodeIndex.CastleBlack });
            // StormsEnd holds the only power token entry and also one footman entry.
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.StormsEnd });
            Has(IronAttributes.IronThroneSpot, 4);
            Has(IronAttributes.FiefdomSpot, 2);
            Has(IronAttributes.KingsCourtSpot, 4);

            // DragonstoneGarrison comes from the neutral tokens, while ADWDStormsEndGarrison uses
            // the ADWD prefix.
            Has(IronAttributes.GarrisonID, new List<ArchetypeID>() { DragonstoneGarrison.archID, ADWDStormsEndGarrison.archID  });
            Has(IronAttributes.Deck, new List<ArchetypeID>() {
                Patchface.archID,
                Melisandre.archID,
                SalladhorSaan.archID,
                SerDavosSeaworth.archID,
                BrienneofTarth.archID,
                RenlyBaratheon.archID,
                StannisBaratheon.archID
            });
        }
    }
}
