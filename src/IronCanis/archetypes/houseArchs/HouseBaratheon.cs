/*
 * Defines the Baratheon house archetype with ID 114. Its constructor stores fixed values through
 * Has: name and house, supply and score, starting units by IronNodeIndex, three spot values, a
 * Dragonstone garrison and seven card IDs.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace IronCanis.archetypes.houseArchs
{
    public class HouseBaratheon : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(114);
    	public HouseBaratheon() : base ()
    	{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Baratheon.ToString()));
            
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
           
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {IronNodeIndex.Dragonstone, IronNodeIndex.Kingswood});
            // ShipbreakerBay is repeated, so both starting ship entries name the same location.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.ShipbreakerBay, IronNodeIndex.ShipbreakerBay });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Dragonstone });
            // IronThroneSpot 0 is the lowest value any house class here uses, and this constructor
            // passes the spot integers on without checking them.
            Has(IronAttributes.IronThroneSpot, 0);
            Has(IronAttributes.FiefdomSpot, 4);
            Has(IronAttributes.KingsCourtSpot, 3);
            Has(IronAttributes.GarrisonID, DragonstoneGarrison.archID.Only().ToList());

            Has(IronAttributes.Deck, new List<ArchetypeID>
            {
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
