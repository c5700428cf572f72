/*
 * Fixes the Stark starting state for the campaign through Has calls in the constructor. It records
 * house and name, supply and score, starting unit nodes, track positions, the Winterfell garrison
 * and a deck of seven card archetype IDs.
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
    public class C7Stark: IronArchetype
	{
        public static readonly ArchetypeID archID = new ArchetypeID(104);

        public C7Stark ()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Stark.ToString()));
            Has(IronAttributes.House, (FamilyHouses?) FamilyHouses.Stark);
            // Stark is the only house among these campaign classes with supply 1 and score 2.
            // Every other house shown uses supply 2 and score 1.
            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.Score, 2);
            Has(IronAttributes.StartingFootmen, IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor);
            Has(IronAttributes.StartingShips, IronNodeIndex.TheShiveringSea, IronNodeIndex.WhiteHarbor);
            Has(IronAttributes.StartingKnights, IronNodeIndex.Winterfell);
            // Stark holds Iron Throne 2, Fiefdom 3 and King's Court 1, and no other C7 house
            // shares a spot with Stark on any of these tracks.
            Has(IronAttributes.IronThroneSpot, (int?) 2);
            Has(IronAttributes.FiefdomSpot, (int?) 3);
            Has(IronAttributes.KingsCourtSpot, (int?) 1);
            Has(IronAttributes.GarrisonID, WinterfellGarrison.archID.Only().ToList());
            Has(IronAttributes.Deck, new List<ArchetypeID> { CatelynStark.archID, TheBlackfish.archID, SerRodrickCassel.archID, RooseBolton.archID,
                                                                GreatjonUmber.archID, RobbStark.archID, EddardStark.archID,
                                                            });
        }

	}

}
