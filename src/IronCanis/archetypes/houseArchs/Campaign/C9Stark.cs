/*
 * Builds House Stark's setup for the Campaign set. The constructor fixes archetypeID, then records
 * with Has calls the name and house, supply 1 and score 2, footmen, ship and knight placements,
 * track spots, one garrison and a seven-card deck. It sets no siege engines, power tokens or house
 * objective.
 */
using System.Linq;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Utils;
using static Canis.attributes.TCAttributes;

namespace IronCanis.archetypes.houseArchs.Campaign {
	public class C9Stark : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(108);
		
		public C9Stark() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Stark.ToString()));
			Has(IronAttributes.House, FamilyHouses.Stark);
			Has(IronAttributes.Supply, 1);
			Has(IronAttributes.Score, 2);
			// Three footmen, each on a different node.
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor, IronNodeIndex.TheStonyShore});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.TheShiveringSea});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.Winterfell});
            Has(IronAttributes.IronThroneSpot, 2);
            Has(IronAttributes.FiefdomSpot, 3);
            Has(IronAttributes.KingsCourtSpot, 1);
			// System.Linq supplies ToList here, turning ListUtil.Only's single Winterfell garrison
			// ID into a List.
			Has(IronAttributes.GarrisonID, ListUtil.Only(WinterfellGarrison.archID).ToList());
			// Identical to the deck list in AFFCStark, so a change to one does not carry over to
			// the other.
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { CatelynStark.archID, TheBlackfish.archID, SerRodrickCassel.archID, RooseBolton.archID, GreatjonUmber.archID, RobbStark.archID, EddardStark.archID});
		}
	}
}
