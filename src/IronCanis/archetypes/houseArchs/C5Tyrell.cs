/*
 * Defines a Tyrell house archetype with ID 97. Its constructor stores its identity, supply and
 * score, starting units, spot values, a Highgarden garrison and a seven-card deck through Has, all
 * as literals or static IDs.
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
    public class C5Tyrell : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(97);
    	public C5Tyrell() : base ()
    	{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Tyrell.ToString()));
            
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
           
            // Starting locations are IronNodeIndex enum values, not map-node archetype IDs.
            // Highgarden also appears in the knights array, with one entry in each array.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {IronNodeIndex.Highgarden, IronNodeIndex.DornishMarches});
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.RedwyneStraits });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Highgarden });
            Has(IronAttributes.IronThroneSpot, 5);
            Has(IronAttributes.FiefdomSpot, 1);
            Has(IronAttributes.KingsCourtSpot, 5);
            // ToList turns the garrison into a List, so this attribute holds a collection even
            // though only one ID is supplied.
            Has(IronAttributes.GarrisonID, HighGardenGarrison.archID.Only().ToList());

            Has(IronAttributes.Deck, new List<ArchetypeID>
            {
                QueenofThorns.archID,
                AlesterFlorent.archID,
                MargaeryTyrell.archID,
                SerGarlanTyrell.archID,
                RandyllTarly.archID,
                SerLorasTyrell.archID,
                MaceTyrell.archID
            });
        }
    }
}
