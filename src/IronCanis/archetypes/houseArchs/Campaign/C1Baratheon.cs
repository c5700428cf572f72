/*
 * Defines the Baratheon house setup for campaign play as an IronArchetype. The constructor sets
 * the archetype ID and then records each setup value with a Has call, keyed by an attribute
 * constant. The values cover the name, house, supply and score, starting units by board node,
 * three track spots, one garrison ID and a seven-card deck of card archetype IDs. Nothing in this
 * class reads these values back; it only supplies them.
 */
using IronCanis.archetypes.cardArchs;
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

namespace IronCanis.archetypes.houseArchs.Campaign
{
    public class C1Baratheon : IronArchetype
    {
        /// <summary>
        /// Because the ID is static, other code can refer to C1Baratheon.archID without building an
        /// instance, and the constructor copies it into archetypeID so both agree. The number 90 is
        /// not reused by any other house setup shown.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(90);

        public C1Baratheon()
        {
            archetypeID = archID;

            // The name text comes from FamilyHouses.Baratheon.ToString(), the same value stored as
            // House, so the two stay in step.
            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Baratheon.ToString()));

            Has(IronAttributes.House, FamilyHouses.Baratheon);
            
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Dragonstone });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.ShipbreakerBay });
            Has(IronAttributes.IronThroneSpot, 0);
            Has(IronAttributes.FiefdomSpot, 4);
            Has(IronAttributes.KingsCourtSpot, 3);

            Has(IronAttributes.GarrisonID, ListUtil.Only(DragonstoneGarrison.archID).ToList());
            
            Has(IronAttributes.Deck, new List<ArchetypeID> {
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
