/*
 * Describes House Stark's starting setup under archetype ID 347. Through Has it stores supply 2,
 * score 3, the starting unit and power-token nodes, track positions, a single Winterfell garrison
 * and a seven-card deck.
 */
using System.Collections.Generic;
using IronCanis.match.ai;
using Canis.attributes;
using Canis.utils;
using System.Linq;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.entities;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.cardArchs;
using IronCanis.abilities.WesterosAbilities;
using Canis.utils.localization;
using Canis.utils.ids;
using IronCanis.match;
using Utils;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons
{
    public class TutorialDWDWithNormalStartingStark : IronArchetype
	{
		public static readonly ArchetypeID archID = new ArchetypeID (347);

		public TutorialDWDWithNormalStartingStark ()
		{
			archetypeID = archID;
			Has (TCAttributes.Name, new LocalizableText (FamilyHouses.Stark.ToString ()));
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Stark);
			Has<int?> (IronAttributes.Supply, 2);
			Has<int?> (IronAttributes.Score, 3);
			// TheTwins is listed twice; keep both entries, because dropping one changes the
			// footmen list for whatever reads StartingFootmen.
			Has (IronAttributes.StartingFootmen, new IronNodeIndex[] {
				IronNodeIndex.Winterfell,
				IronNodeIndex.MoatCailin,
				IronNodeIndex.TheTwins,
                IronNodeIndex.TheTwins
            });
			Has (IronAttributes.StartingKnights, new IronNodeIndex[] {
				IronNodeIndex.Winterfell,
				IronNodeIndex.WhiteHarbor,
                IronNodeIndex.MoatCailin
            });
			Has (IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.MoatCailin, IronNodeIndex.WidowsWatch });
			// Among the Martell, Stark and Tyrell setups, each of the three tracks gets a
			// different value per house; here Stark takes 3, 5 and 2.
			Has<int?> (IronAttributes.IronThroneSpot, 3);
			Has<int?> (IronAttributes.FiefdomSpot, 5);
			Has<int?> (IronAttributes.KingsCourtSpot, 2);
			Has (IronAttributes.GarrisonID, ListUtil.Only (WinterfellGarrison.archID).ToList ());
			// As in the other setups, the deck holds seven card IDs read from each card's static
			// archID.
			Has (IronAttributes.Deck, new List<ArchetypeID> {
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
