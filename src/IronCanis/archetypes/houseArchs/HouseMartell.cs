/*
 * Defines the Martell house archetype with ID 117. Its constructor stores fixed values through
 * Has: identity, supply and score, starting units by IronNodeIndex, three spot values, a Sunspear
 * garrison and a seven-card deck.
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
    public class HouseMartell : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(117);
    	public HouseMartell() : base ()
    	{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Martell.ToString()));
            
            Has(IronAttributes.House, FamilyHouses.Martell);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
           
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {IronNodeIndex.SaltShore, IronNodeIndex.Sunspear});
            // There is a single ship entry, while Sunspear holds both a footman and the one
            // knight.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.SeaOfDorne });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Sunspear });
            Has(IronAttributes.IronThroneSpot, 3);
            Has(IronAttributes.FiefdomSpot, 2);
            Has(IronAttributes.KingsCourtSpot, 2);
            Has(IronAttributes.GarrisonID, SunspearGarrison.archID.Only().ToList());

            // The deck keeps the order the IDs are written in, since nothing here sorts it.
            Has(IronAttributes.Deck, new List<ArchetypeID>
            {
                DoranMartell.archID,
	            ArianneMartell.archID,
	            NymeriaSand.archID,
	            Darkstar.archID,
	            ObaraSand.archID,
	            AreoHotah.archID,
	            TheRedViper.archID
            });
        }
    }
}
