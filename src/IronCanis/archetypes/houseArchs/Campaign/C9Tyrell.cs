/*
 * Builds House Tyrell's setup for the Campaign set. The constructor fixes archetypeID, then
 * records with Has calls the name and house, supply 2 and score 1, footmen, ship and knight
 * placements, track spots, one garrison and a seven-card deck. It has the same shape as C9Stark,
 * with no siege engines, power tokens or house objective.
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
	public class C9Tyrell : IronArchetype {
		public static readonly ArchetypeID archID = new ArchetypeID(109);
		
		public C9Tyrell() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Tyrell.ToString()));
			Has(IronAttributes.House, FamilyHouses.Tyrell);
			Has(IronAttributes.Supply, 2);
			Has(IronAttributes.Score, 1);
			// Highgarden receives both a footman and the house's only knight.
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.Highgarden, IronNodeIndex.DornishMarches, IronNodeIndex.TheArbor});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.RedwyneStraits});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.Highgarden});
            // A value of 5 on IronThroneSpot; C9Stark takes 2 on the same track.
            Has(IronAttributes.IronThroneSpot, 5);
            Has(IronAttributes.FiefdomSpot, 1);
            Has(IronAttributes.KingsCourtSpot, 4);
			// The garrison class is spelled HighGardenGarrison, and the board node is spelled
			// Highgarden.
			Has(IronAttributes.GarrisonID, ListUtil.Only(HighGardenGarrison.archID).ToList());
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { QueenofThorns.archID, AlesterFlorent.archID, MargaeryTyrell.archID, SerGarlanTyrell.archID, RandyllTarly.archID, SerLorasTyrell.archID, MaceTyrell.archID});
		}
	}
}
