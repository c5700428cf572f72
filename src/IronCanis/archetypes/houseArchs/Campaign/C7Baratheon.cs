/*
 * Builds the Baratheon starting setup for the campaign by passing literal values to Has in the
 * constructor. These cover the display name, house, supply and score, the nodes for starting
 * footmen, ships and knights, a position on each of three tracks, the Dragonstone garrison and a
 * seven-card deck.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.neutralForceTokens;
using Utils;

namespace IronCanis.archetypes.houseArchs.Campaign
{
    public class C7Baratheon : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(100);

        public C7Baratheon ()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Baratheon.ToString()));
            Has(IronAttributes.House, (FamilyHouses?) FamilyHouses.Baratheon);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, IronNodeIndex.Dragonstone, IronNodeIndex.Kingswood);
            // ShipbreakerBay is listed twice, so this entry holds two values for that node
            // alongside Dragonstone, three in all.
            Has(IronAttributes.StartingShips, IronNodeIndex.ShipbreakerBay, IronNodeIndex.ShipbreakerBay, IronNodeIndex.Dragonstone);
            Has(IronAttributes.StartingKnights, IronNodeIndex.Dragonstone);
            // Across the C7 houses, the Iron Throne spots 0 to 5 are each used once, and Baratheon
            // takes 0.
            Has(IronAttributes.IronThroneSpot, (int?) 0);
            Has(IronAttributes.FiefdomSpot, (int?) 4);
            Has(IronAttributes.KingsCourtSpot, (int?) 3);
            Has(IronAttributes.GarrisonID, DragonstoneGarrison.archID.Only().ToList());
            Has(IronAttributes.Deck, new List<ArchetypeID> { Patchface.archID, Melisandre.archID, SalladhorSaan.archID, SerDavosSeaworth.archID,
                                                                BrienneofTarth.archID, RenlyBaratheon.archID,
                                                                StannisBaratheon.archID
                                                            });
        }

    }
}
