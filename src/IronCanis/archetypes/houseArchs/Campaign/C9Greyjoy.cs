/*
 * Holds a Greyjoy campaign setup under ID 106 as constant attributes set in the constructor. It
 * matches C7Greyjoy in name, supply, score, footmen, knight, track spots, garrison and deck, and
 * differs only in where its three ships start.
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
    public class C9Greyjoy : IronArchetype
	{
		public static readonly ArchetypeID archID = new ArchetypeID(106);

        public C9Greyjoy ()
		{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Greyjoy.ToString()));
            Has(IronAttributes.House, (FamilyHouses?) FamilyHouses.Greyjoy);
            Has(IronAttributes.Supply, 2);
            // Supply and score are passed as plain ints, unlike the track spots below, which are
            // cast to int? first.
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, IronNodeIndex.GreywaterWatch, IronNodeIndex.Pyke);
            // IronmansBay is listed twice and Pyke once, the reverse of C7Greyjoy's ship list.
            Has(IronAttributes.StartingShips, IronNodeIndex.IronmansBay, IronNodeIndex.IronmansBay, IronNodeIndex.Pyke);
            Has(IronAttributes.StartingKnights, IronNodeIndex.Pyke);
            Has(IronAttributes.IronThroneSpot, (int?) 4);
            Has(IronAttributes.FiefdomSpot, (int?) 0);
            Has(IronAttributes.KingsCourtSpot, (int?) 5);
            // Only().ToList() gives the garrison attribute a list holding the single Pyke garrison
            // ID.
            Has(IronAttributes.GarrisonID, PykeGarrison.archID.Only().ToList());
            Has(IronAttributes.Deck, new List<ArchetypeID> { AeronDamphair.archID, DagmerCleftjaw.archID, AshaGreyjoy.archID, BalonGreyjoy.archID,
                                                                TheonGreyjoy.archID, VictarionGreyjoy.archID,
                                                                EuronCrowsEye.archID
                                                            });
		}

	}
}
