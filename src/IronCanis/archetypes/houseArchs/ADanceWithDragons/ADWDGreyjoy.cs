/*
 * Builds House Greyjoy's starting setup for the ADanceWithDragons set. The constructor fixes
 * archetypeID, then records with Has calls the name, house enum, supply 3, score 1, placements by
 * board node, track spots, a single garrison and seven deck cards. Every value is a literal or
 * another archetype's archID.
 */
using System.Linq;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Utils;
using static Canis.attributes.TCAttributes;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons {
	public class ADWDGreyjoy : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(85);
		
		public ADWDGreyjoy() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Greyjoy.ToString()));
			Has(IronAttributes.House, FamilyHouses.Greyjoy);
			Has(IronAttributes.Supply, 3);
			Has(IronAttributes.Score, 1);
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.TheStonyShore, IronNodeIndex.SearoadMarches, IronNodeIndex.SearoadMarches});
            // Six ships over four sea nodes: WestSummerSea is listed three times, and each listing
            // is a separate element.
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.SunsetSea, IronNodeIndex.IronmansBay, IronNodeIndex.BayOfIce, IronNodeIndex.WestSummerSea, IronNodeIndex.WestSummerSea, IronNodeIndex.WestSummerSea});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.Pyke});
            Has(IronAttributes.StartingPowerTokens, new[] {IronNodeIndex.SearoadMarches});
            Has(IronAttributes.IronThroneSpot, 2);
            // A FiefdomSpot of 0 is stored the same way as any other literal; this house sets 0
            // here, while ADWDBaratheon sets 2.
            Has(IronAttributes.FiefdomSpot, 0);
            Has(IronAttributes.KingsCourtSpot, 5);
			// System.Linq is imported for this ToList call, which turns ListUtil.Only's result
			// into a List holding just the Pyke garrison ID.
			Has(IronAttributes.GarrisonID, ListUtil.Only(PykeGarrison.archID).ToList());
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { ADWDAeronDamphair.archID, ADWDSerHarrasHarlaw.archID, ADWDAshaGreyjoy.archID, ADWDQarltheMaid.archID, ADWDRodriktheReader.archID, ADWDVictarionGreyjoy.archID, ADWDEuronCrowsEye.archID});
		}
	}
}
