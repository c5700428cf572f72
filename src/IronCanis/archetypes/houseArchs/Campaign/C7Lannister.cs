/*
 * Declares the Lannister house setup used by the campaign, entirely as constants passed to Has in
 * the constructor. The class-level archID lets other code refer to this setup. The constructor
 * stamps that same ID onto the instance before recording name, supply, score, unit nodes, track
 * spots, garrison and deck.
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
    public class C7Lannister : IronArchetype
	{
        public static readonly ArchetypeID archID = new ArchetypeID(102);

        public C7Lannister ()
		{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Lannister.ToString()));
            Has(IronAttributes.House, (FamilyHouses?) FamilyHouses.Lannister);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, IronNodeIndex.Lannisport, IronNodeIndex.StoneySept);
            // There are three ship entries, two of them at Lannisport. C9Lannister keeps one ship
            // there and moves the third unit to footmen at SearoadMarches.
            Has(IronAttributes.StartingShips, IronNodeIndex.Lannisport, IronNodeIndex.TheGoldenSound, IronNodeIndex.Lannisport);
            Has(IronAttributes.StartingKnights, IronNodeIndex.Lannisport);
            Has(IronAttributes.IronThroneSpot, (int?) 1);
            Has(IronAttributes.FiefdomSpot, (int?) 5);
            // King's Court spot is 0 here, and among the C7 houses each of 0 to 5 appears once on
            // this track.
            Has(IronAttributes.KingsCourtSpot, (int?) 0);
            Has(IronAttributes.GarrisonID, LannisportGarrison.archID.Only().ToList());
            Has(IronAttributes.Deck, new List<ArchetypeID> { CerseiLannister.archID, SerKevanLannister.archID, TyrionLannister.archID, TheHound.archID,
                                                                SerJaimeLannister.archID, SerGregorClegane.archID,
                                                                TywinLannister.archID
                                                            });
		}

	}

}
