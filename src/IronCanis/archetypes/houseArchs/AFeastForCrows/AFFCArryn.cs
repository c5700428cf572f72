/*
 * Builds House Arryn's starting setup for the AFeastForCrows set. The constructor fixes
 * archetypeID, then records with Has calls the name and house, supply 3 and score 0, unit and
 * power-token placements, the three track spots, one garrison, a house objective and a seven-card
 * deck. All values are literals or static archIDs.
 */
using System.Linq;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs.AFeastForCrows;
using IronCanis.archetypes.cardArchs.AFeastForCrows.objectives;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Utils;
using static Canis.attributes.TCAttributes;

namespace IronCanis.archetypes.houseArchs.AFeastForCrows {
	public class AFFCArryn : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(269);
		
		public AFFCArryn() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Arryn.ToString()));
			Has(IronAttributes.House, FamilyHouses.Arryn);
			Has(IronAttributes.Supply, 3);
			Has(IronAttributes.Score, 0);
			// TheMountainsOfTheMoon is listed twice among four footmen entries. That node also
			// receives a knight below, so it appears in two placement arrays.
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.TheMountainsOfTheMoon, IronNodeIndex.TheMountainsOfTheMoon, IronNodeIndex.TheTwins, IronNodeIndex.TheFingers});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.TheNarrowSea});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.TheEyrie, IronNodeIndex.TheMountainsOfTheMoon});
            Has(IronAttributes.StartingPowerTokens, new[] {IronNodeIndex.TheEyrie});
            Has(IronAttributes.IronThroneSpot, 2);
            Has(IronAttributes.FiefdomSpot, 1);
            // Together with AFFCBaratheon, AFFCLannister and AFFCStark, each of the values 0 to 3
            // is used exactly once on every track. Arryn takes 0 on KingsCourtSpot, 2 on
            // IronThroneSpot and 1 on FiefdomSpot.
            Has(IronAttributes.KingsCourtSpot, 0);
			Has(IronAttributes.GarrisonID, ListUtil.Only(AFFCTheEyrieGarrison.archID).ToList());
			// Refers to the objective by its archID only. The objective class lives in the
			// AFeastForCrows.objectives namespace imported above.
			Has(IronAttributes.HouseObjective, AFFCArrynHouseObjective.archID);
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { AFFCLittlefinger.archID, AFFCLysaArryn.archID, AFFCLynCorbray.archID, AFFCAlayneStone.archID, AFFCLothorBrune.archID, AFFCNestorRoyce.archID, AFFCBronzeYohnRoyce.archID});
		}
	}
}
