/*
 * Defines a second campaign Stark setup under archetype ID 95. Supply, score, track spots,
 * garrison and deck match C1Stark entry for entry. The differences are in placement: three footmen
 * at Winterfell, White Harbor and The Twins, and knights at Winterfell and Moat Cailin instead of
 * Winterfell and The Fingers.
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
    public class C2Stark : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(95);

        public C2Stark()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark.ToString()));

            Has(IronAttributes.House, FamilyHouses.Stark);

            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.Score, 2);
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor, IronNodeIndex.TheTwins });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.TheShiveringSea });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Winterfell, IronNodeIndex.MoatCailin });
            Has(IronAttributes.IronThroneSpot, 2);
            Has(IronAttributes.FiefdomSpot, 3);
            Has(IronAttributes.KingsCourtSpot, 1);

            Has(IronAttributes.GarrisonID, ListUtil.Only(WinterfellGarrison.archID).ToList());
            
            // This deck holds the same seven IDs in the same order as C1Stark's deck but is a
            // separate list, so a change made to one deck is not carried to the other.
            Has(IronAttributes.Deck, new List<ArchetypeID> {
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
