/*
 * Defines the Greyjoy house setup for campaign play, built the same way as the other campaign
 * houses: a fixed archetype ID, then a series of Has calls keyed by attribute constants. It starts
 * one footman at Pyke and one ship in Ironman's Bay. It takes spots 4, 0 and 5 on the three tracks
 * and has a garrison at Pyke and a seven-card deck.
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
    public class C1Greyjoy : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(91);

        public C1Greyjoy()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Greyjoy.ToString()));

            Has(IronAttributes.House, FamilyHouses.Greyjoy);

            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Pyke });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.IronmansBay });
            Has(IronAttributes.IronThroneSpot, 4);
            Has(IronAttributes.FiefdomSpot, 0);
            Has(IronAttributes.KingsCourtSpot, 5);

            // The result of ListUtil.Only goes through LINQ's ToList, so GarrisonID holds a List
            // of IDs even though only one garrison is given.
            Has(IronAttributes.GarrisonID, ListUtil.Only(PykeGarrison.archID).ToList());
            
            Has(IronAttributes.Deck, new List<ArchetypeID> {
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
