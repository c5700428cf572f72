/*
 * Builds House Baratheon's starting setup for the AFeastForCrows set. The constructor fixes
 * archetypeID, then records with Has calls the name and house, supply 2 and score 0, footmen,
 * ships, knight and siege-engine placements, track spots, one garrison, a house objective and a
 * deck. This house sets StartingSiegeEngines and sets no StartingPowerTokens.
 */
using System.Linq;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.AFeastForCrows;
using IronCanis.archetypes.cardArchs.AFeastForCrows.objectives;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Utils;
using static Canis.attributes.TCAttributes;

namespace IronCanis.archetypes.houseArchs.AFeastForCrows {
	public class AFFCBaratheon : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(270);
		
		public AFFCBaratheon() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Baratheon.ToString()));
			Has(IronAttributes.House, FamilyHouses.Baratheon);
			Has(IronAttributes.Supply, 2);
			Has(IronAttributes.Score, 0);
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.Dragonstone, IronNodeIndex.Kingswood});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.ShipbreakerBay, IronNodeIndex.ShipbreakerBay});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.StormsEnd});
            // Kingswood also receives a footman, so it appears in both the footmen and
            // siege-engine arrays.
            Has(IronAttributes.StartingSiegeEngines, new[] {IronNodeIndex.Kingswood});
            // A spot of 0 on IronThroneSpot; the other three AFeastForCrows houses take 1, 2 and
            // 3.
            Has(IronAttributes.IronThroneSpot, 0);
            Has(IronAttributes.FiefdomSpot, 2);
            Has(IronAttributes.KingsCourtSpot, 2);
			Has(IronAttributes.GarrisonID, ListUtil.Only(DragonstoneGarrison.archID).ToList());
			Has(IronAttributes.HouseObjective, AFFCBaratheonHouseObjective.archID);
			// The deck uses the unprefixed card archetypes from cardArchs, not AFFC-prefixed ones.
			// That is why the plain cardArchs namespace is imported.
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { Patchface.archID, Melisandre.archID, SalladhorSaan.archID, SerDavosSeaworth.archID, BrienneofTarth.archID, RenlyBaratheon.archID, StannisBaratheon.archID});
		}
	}
}
