/*
 * Describes the Martell house for the campaign as a fixed set of attributes registered in the
 * constructor. It sets a name from the enum, supply 2 and score 1, footman, ship and knight lists
 * by map node, three track spots, the Sunspear garrison and a seven-card deck.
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
    public class C7Martell : IronArchetype
	{
        public static readonly ArchetypeID archID = new ArchetypeID(103);

        public C7Martell ()
		{
            archetypeID = archID;

            // The name is the enum member's text, here Martell, wrapped in LocalizableText.
            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Martell.ToString()));
            Has(IronAttributes.House, (FamilyHouses?) FamilyHouses.Martell);
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, IronNodeIndex.SaltShore, IronNodeIndex.Sunspear);
            Has(IronAttributes.StartingShips, IronNodeIndex.SeaOfDorne, IronNodeIndex.Sunspear);
            Has(IronAttributes.StartingKnights, IronNodeIndex.Sunspear);
            Has(IronAttributes.IronThroneSpot, (int?) 3);
            Has(IronAttributes.FiefdomSpot, (int?) 2);
            Has(IronAttributes.KingsCourtSpot, (int?) 2);
            // The garrison attribute takes a list, built here from the one Sunspear garrison
            // archetype ID.
            Has(IronAttributes.GarrisonID, SunspearGarrison.archID.Only().ToList());
            Has(IronAttributes.Deck, new List<ArchetypeID> { DoranMartell.archID, ArianneMartell.archID, NymeriaSand.archID, Darkstar.archID,
                                                                ObaraSand.archID, AreoHotah.archID,
                                                                TheRedViper.archID
                                                            });
        }

	}
}
