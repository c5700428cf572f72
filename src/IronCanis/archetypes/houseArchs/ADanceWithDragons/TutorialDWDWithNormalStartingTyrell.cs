/*
 * Describes House Tyrell's starting setup under archetype ID 348. The constructor stores supply 4,
 * score 4, unit and power-token nodes with repeated entries, track positions, two garrisons and a
 * seven-card deck, all as attributes.
 */
using System.Collections.Generic;
using IronCanis.match.ai;
using Canis.attributes;
using Canis.utils;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.entities;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.cardArchs;
using IronCanis.abilities.WesterosAbilities;
using Canis.utils.localization;
using Canis.utils.ids;
using IronCanis.match;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons
{
    public class TutorialDWDWithNormalStartingTyrell : IronArchetype
	{
		public static readonly ArchetypeID archID = new ArchetypeID (348);

		public TutorialDWDWithNormalStartingTyrell ()
		{
			archetypeID = archID;
			Has (TCAttributes.Name, new LocalizableText (FamilyHouses.Tyrell.ToString ()));
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Tyrell);
			Has<int?> (IronAttributes.Supply, 4);
			Has<int?> (IronAttributes.Score, 4);
			Has (IronAttributes.StartingFootmen, new IronNodeIndex[] {
				IronNodeIndex.Highgarden,
				IronNodeIndex.Oldtown,
				IronNodeIndex.TheReach,
				IronNodeIndex.CrackclawPoint,
                IronNodeIndex.CrackclawPoint
            });
			// ShipbreakerBay appears three times here, and CrackclawPoint appears twice among the
			// footmen; each repeat is an entry in its own right and must stay.
			Has (IronAttributes.StartingShips, new IronNodeIndex[] {
				IronNodeIndex.ShipbreakerBay,
				IronNodeIndex.ShipbreakerBay,
				IronNodeIndex.ShipbreakerBay
			});
			Has (IronAttributes.StartingKnights, new IronNodeIndex[] {
				IronNodeIndex.Kingswood
			});
			Has (IronAttributes.StartingPowerTokens, new IronNodeIndex[] {
				IronNodeIndex.Oldtown,
				IronNodeIndex.TheReach,
                IronNodeIndex.DornishMarches,
				IronNodeIndex.ThreeTowers,
                IronNodeIndex.TheArbor
			});
			Has<int?> (IronAttributes.IronThroneSpot, 1);
			Has<int?> (IronAttributes.FiefdomSpot, 3);
			// KingsCourtSpot 0 shows that these track values include zero; the Martell and Stark
			// setups use 1 and 2 on this track.
			Has<int?> (IronAttributes.KingsCourtSpot, 0);
			// Unlike the Martell and Stark setups, two garrison IDs are listed here, written out
			// as a List literal.
			Has (IronAttributes.GarrisonID, new List<ArchetypeID> () {
				HighGardenGarrison.archID,
				ADWDOldtownGarrison.archID
			});
			Has (IronAttributes.Deck, new List<ArchetypeID> () {
				QueenofThorns.archID,
				AlesterFlorent.archID,
				MargaeryTyrell.archID,
				SerGarlanTyrell.archID,
				RandyllTarly.archID,
				SerLorasTyrell.archID,
				MaceTyrell.archID
			});
		}
	}
}
