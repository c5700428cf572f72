/*
 * Defines a Greyjoy house archetype with ID 349. The constructor stores its name, house, supply,
 * score, starting units by map index, three spot values, a garrison and a seven-card deck through
 * repeated Has calls on the IronArchetype base. Nothing is computed: every value is a literal, an
 * enum member or another archetype's static ID.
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
    public class C10Greyjoy : IronArchetype
    {
        /// <summary>
        /// Being static readonly, the ID is fixed once for the type, and the constructor copies it
        /// into the inherited archetypeID field.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(349);
    	public C10Greyjoy() : base ()
    	{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Greyjoy.ToString()));
            
            Has(IronAttributes.House, FamilyHouses.Greyjoy);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
           
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {IronNodeIndex.GreywaterWatch, IronNodeIndex.Pyke,});
            // BlackwaterBay is listed three times, so this array holds five entries, and the
            // repeats are passed to Has as they stand.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.IronmansBay, IronNodeIndex.Pyke, IronNodeIndex.BlackwaterBay, IronNodeIndex.BlackwaterBay, IronNodeIndex.BlackwaterBay });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Pyke });
            Has(IronAttributes.IronThroneSpot, 4);
            Has(IronAttributes.FiefdomSpot, 0);
            Has(IronAttributes.KingsCourtSpot, 5);
            Has(IronAttributes.GarrisonID, PykeGarrison.archID.Only().ToList());

            Has(IronAttributes.Deck, new List<ArchetypeID>
            {
                AeronDamphair.archID,
                DagmerCleftjaw.archID,
                AshaGreyjoy.archID,
                BalonGreyjoy.archID,
                TheonGreyjoy.archID,
                VictarionGreyjoy.archID,
                EuronCrowsEye.archID
            });
        }
    }
}
