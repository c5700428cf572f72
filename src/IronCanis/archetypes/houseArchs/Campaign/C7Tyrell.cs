/*
 * Registers the Tyrell campaign setup under ID 105 by passing literal attribute values to Has in
 * the constructor. The values run from name and house through starting units and track spots to
 * the Highgarden garrison and deck.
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
    public class C7Tyrell : IronArchetype
	{
        /// <summary>
        /// This ID is distinct from C6Tyrell's 99, so both Tyrell setups can exist side by side
        /// under their own IDs.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(105);

        public C7Tyrell ()
		{
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Tyrell.ToString()));
            Has(IronAttributes.House, (FamilyHouses?) FamilyHouses.Tyrell);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, IronNodeIndex.Highgarden, IronNodeIndex.DornishMarches);
            // There are two ships, at RedwyneStraits and Oldtown, and one knight. C6Tyrell has one
            // ship and a second knight at SearoadMarches instead, with the same footmen, spots and
            // deck.
            Has(IronAttributes.StartingShips, IronNodeIndex.RedwyneStraits, IronNodeIndex.Oldtown);
            Has(IronAttributes.StartingKnights, IronNodeIndex.Highgarden);
            Has(IronAttributes.IronThroneSpot, (int?) 5);
            Has(IronAttributes.FiefdomSpot, (int?) 1);
            Has(IronAttributes.KingsCourtSpot, (int?) 4);
            Has(IronAttributes.GarrisonID, HighGardenGarrison.archID.Only().ToList());
            Has(IronAttributes.Deck, new List<ArchetypeID> { QueenofThorns.archID, AlesterFlorent.archID, MargaeryTyrell.archID, SerGarlanTyrell.archID,
                                                                RandyllTarly.archID, SerLorasTyrell.archID,
                                                                MaceTyrell.archID
                                                            });
		}

	}

}
