/*
 * Builds House Stark's starting setup for the AFeastForCrows set. The constructor fixes
 * archetypeID, then records with Has calls the name and house, supply 2 and score 0, footmen,
 * ships, knights and a siege engine by node, track spots, one garrison, a house objective and a
 * seven-card deck. Like AFFCBaratheon, it sets StartingSiegeEngines and no StartingPowerTokens.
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
	public class AFFCStark : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(272);
		
		public AFFCStark() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Stark.ToString()));
			Has(IronAttributes.House, FamilyHouses.Stark);
			Has(IronAttributes.Supply, 2);
			Has(IronAttributes.Score, 0);
			// Winterfell appears in the footmen, ships and knights arrays, once in each.
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor, IronNodeIndex.MoatCailin});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.Winterfell, IronNodeIndex.TheShiveringSea});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.Winterfell, IronNodeIndex.Seagard});
            Has(IronAttributes.StartingSiegeEngines, new[] {IronNodeIndex.MoatCailin});
            // Stark takes 3 on both IronThroneSpot and KingsCourtSpot, and 0 on FiefdomSpot.
            Has(IronAttributes.IronThroneSpot, 3);
            Has(IronAttributes.FiefdomSpot, 0);
            Has(IronAttributes.KingsCourtSpot, 3);
			Has(IronAttributes.GarrisonID, ListUtil.Only(WinterfellGarrison.archID).ToList());
			Has(IronAttributes.HouseObjective, AFFCStarkHouseObjective.archID);
			// This is the same seven card archIDs, in the same order, as the deck in C9Stark.
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { CatelynStark.archID, TheBlackfish.archID, SerRodrickCassel.archID, RooseBolton.archID, GreatjonUmber.archID, RobbStark.archID, EddardStark.archID});
		}
	}
}
