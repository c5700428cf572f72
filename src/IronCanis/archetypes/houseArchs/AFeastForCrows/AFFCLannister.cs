/*
 * Builds House Lannister's starting setup for the AFeastForCrows set. The constructor fixes
 * archetypeID, then records with Has calls the name and house, supply 5 and score 0, placements,
 * track spots, two garrisons, a house objective and a seven-card deck. Because there are two
 * garrisons, the list is written out directly. As a result, this file does not import System.Linq
 * or Utils, unlike the single-garrison houses.
 */
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.AFeastForCrows;
using IronCanis.archetypes.cardArchs.AFeastForCrows.objectives;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using static Canis.attributes.TCAttributes;

namespace IronCanis.archetypes.houseArchs.AFeastForCrows {
	public class AFFCLannister : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(271);
		
		public AFFCLannister() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Lannister.ToString()));
			Has(IronAttributes.House, FamilyHouses.Lannister);
			Has(IronAttributes.Supply, 5);
			Has(IronAttributes.Score, 0);
			// Six footmen over four nodes: Lannisport and KingsLanding are each listed twice.
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.Lannisport, IronNodeIndex.Lannisport, IronNodeIndex.Harrenhal, IronNodeIndex.StoneySept, IronNodeIndex.KingsLanding, IronNodeIndex.KingsLanding});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.TheGoldenSound, IronNodeIndex.BlackwaterBay});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.Harrenhal});
            // Four power-token entries, the most of any house here. StoneySept and KingsLanding
            // also hold footmen.
            Has(IronAttributes.StartingPowerTokens, new[] {IronNodeIndex.StoneySept, IronNodeIndex.KingsLanding, IronNodeIndex.Blackwater, IronNodeIndex.SearoadMarches});
            Has(IronAttributes.IronThroneSpot, 1);
            // Lannister takes 3 on FiefdomSpot and 1 on both other tracks, keeping each value from
            // 0 to 3 unique per track across the four AFeastForCrows houses.
            Has(IronAttributes.FiefdomSpot, 3);
            Has(IronAttributes.KingsCourtSpot, 1);
			// Pairs the shared LannisportGarrison with the AFFC-specific KingsLanding garrison.
			Has(IronAttributes.GarrisonID, new System.Collections.Generic.List<ArchetypeID> { LannisportGarrison.archID, AFFCKingsLandingGarrison.archID });
			Has(IronAttributes.HouseObjective, AFFCLannisterHouseObjective.archID);
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { CerseiLannister.archID, SerKevanLannister.archID, TyrionLannister.archID, TheHound.archID, SerJaimeLannister.archID, SerGregorClegane.archID, TywinLannister.archID});
		}
	}
}
