/*
 * Defines the Tyrell house archetype for this set as a block of constant attributes. The
 * constructor copies the static ID into archetypeID, then records the name, house, supply 4, score
 * 4, footmen, ships, one knight and power tokens. It goes on to set the track spots, two garrison
 * IDs and seven ADWD card IDs. All of it comes from Has calls made in a fixed order inside the
 * constructor.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.archetypes.neutralForceTokens;
using Utils;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons
{
    public class ADWDTyrell : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(89);

        public ADWDTyrell() : base()
        {
            archetypeID = archID;
            Has(TCAttributes.Name, new Canis.utils.localization.LocalizableText(FamilyHouses.Tyrell.ToString()));
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.Supply, 4);
            Has(IronAttributes.Score, 4);
            // CrackclawPoint appears twice, so there are five footman entries over four nodes.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {
                IronNodeIndex.Highgarden, IronNodeIndex.Oldtown, IronNodeIndex.TheReach, IronNodeIndex.CrackclawPoint, IronNodeIndex.CrackclawPoint
            });
            // ShipbreakerBay listed three times gives three ship entries on a single node.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.ShipbreakerBay, IronNodeIndex.ShipbreakerBay, IronNodeIndex.ShipbreakerBay });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Kingswood });
            // Five power token entries, more than any other house defined here lists.
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.Oldtown, IronNodeIndex.TheReach, IronNodeIndex.DornishMarches, IronNodeIndex.ThreeTowers, IronNodeIndex.TheArbor });
            Has(IronAttributes.IronThroneSpot, 1);
            Has(IronAttributes.FiefdomSpot, 3);
            // A KingsCourtSpot of 0 matches the IronThroneSpot value of 0 that the Lannister files
            // use.
            Has(IronAttributes.KingsCourtSpot, 0);

            // Pairs the neutral Highgarden garrison with an ADWD-specific Oldtown one. The list
            // type allows a house to carry more than one garrison.
            Has(IronAttributes.GarrisonID, new List<ArchetypeID>() { HighGardenGarrison.archID, ADWDOldtownGarrison.archID });
            Has(IronAttributes.Deck, new List<ArchetypeID>() { 
                ADWDMaceTyrell.archID,
                ADWDRandyllTarly.archID,
                ADWDMargaeryTyrell.archID,
                ADWDWillasTyrell.archID,
                ADWDSerJonFossoway.archID,
                ADWDPaxterRedwyne.archID,
                ADWDQueenofThorns.archID
            });
        }
    }
}
