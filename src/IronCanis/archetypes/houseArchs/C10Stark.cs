/*
 * Defines a Stark house archetype with ID 351. Its constructor stores fixed values through Has:
 * identity, supply and score, starting units keyed by IronNodeIndex, three spot values, a
 * Winterfell garrison and seven character cards.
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
    public class C10Stark : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(351);
    	public C10Stark() : base ()
    	{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark.ToString()));
            
            Has(IronAttributes.House, FamilyHouses.Stark);
            // Supply 1 with score 2 reverses the supply 2 and score 1 that every other house class
            // shown here uses.
            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.Score, 2);
           
            // Winterfell appears twice among three footmen entries. These IronNodeIndex values
            // match the Index a map node records, as WinterfellMapNode does with
            // IronNodeIndex.Winterfell.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor, IronNodeIndex.Winterfell });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.TheShiveringSea });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Winterfell });
            Has(IronAttributes.IronThroneSpot, 2);
            Has(IronAttributes.FiefdomSpot, 3);
            Has(IronAttributes.KingsCourtSpot, 1);
            Has(IronAttributes.GarrisonID, WinterfellGarrison.archID.Only().ToList());

            Has(IronAttributes.Deck, new List<ArchetypeID>
            {
                CatelynStark.archID,
                TheBlackfish.archID,
                SerRodrickCassel.archID,
                RooseBolton.archID,
                GreatjonUmber.archID,
                RobbStark.archID,
                EddardStark.archID
            });
        }
    }
}
