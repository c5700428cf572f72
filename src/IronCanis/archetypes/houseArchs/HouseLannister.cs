/*
 * Defines the Lannister house archetype with ID 116. Its constructor stores name, house, supply
 * and score, starting units by IronNodeIndex, three spot values, a Lannisport garrison and seven
 * card IDs through Has.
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
    public class HouseLannister : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(116);
    	public HouseLannister() : base ()
    	{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Lannister.ToString()));
            
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
           
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Lannisport, IronNodeIndex.StoneySept});
            // Lannisport appears in the footmen, ships and knights arrays alike, with one entry in
            // each.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.Lannisport, IronNodeIndex.TheGoldenSound });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Lannisport });
            // IronThroneSpot, FiefdomSpot and KingsCourtSpot are set independently as literals (1,
            // 5 and 0 here), and nothing in this constructor compares them with other houses'
            // values.
            Has(IronAttributes.IronThroneSpot, 1);
            Has(IronAttributes.FiefdomSpot, 5);
            Has(IronAttributes.KingsCourtSpot, 0);
            Has(IronAttributes.GarrisonID, LannisportGarrison.archID.Only().ToList());

            Has(IronAttributes.Deck, new List<ArchetypeID>
            {
                CerseiLannister.archID,
	            SerKevanLannister.archID,
	            TyrionLannister.archID,
	            TheHound.archID,
	            SerJaimeLannister.archID,
	            SerGregorClegane.archID,
	            TywinLannister.archID
            });
        }
    }
}
