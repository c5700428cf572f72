/*
 * Builds House Baratheon's starting setup for the ADanceWithDragons set as one archetype. The
 * constructor sets archetypeID and then makes a series of Has calls, each pairing an attribute key
 * with a literal value or with another archetype's static archID. The values are the house name
 * and enum, supply and score, unit and power-token placements by board node, three track spots,
 * two garrisons and a seven-card deck. Nothing is computed at runtime.
 */
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Utils;
using static Canis.attributes.TCAttributes;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons {
	public class ADWDBaratheon : IronArchetype {
		/// <summary>
		/// Static so that other code can refer to this house by ID without constructing it. The
		/// constructor copies it into archetypeID, so an instance and a reference by ID carry the
		/// same value.
		/// </summary>
		public static readonly ArchetypeID archID = new ArchetypeID(84);
		
		public ADWDBaratheon() {
			archetypeID = archID;
			Has(Name, new LocalizableText(FamilyHouses.Baratheon.ToString()));
			Has(IronAttributes.House, FamilyHouses.Baratheon);
			Has(IronAttributes.Supply, 1);
			Has(IronAttributes.Score, 2);
			// Holds one element per entry rather than one per distinct node. CastleBlack appears
			// twice, so the array has four elements spread over three nodes.
			Has(IronAttributes.StartingFootmen, new[] {IronNodeIndex.CastleBlack, IronNodeIndex.CastleBlack, IronNodeIndex.Karhold, IronNodeIndex.StormsEnd});
            Has(IronAttributes.StartingShips, new[] {IronNodeIndex.TheShiveringSea, IronNodeIndex.TheShiveringSea});
            Has(IronAttributes.StartingKnights, new[] {IronNodeIndex.Dragonstone, IronNodeIndex.CastleBlack});
            Has(IronAttributes.StartingPowerTokens, new[] {IronNodeIndex.StormsEnd});
            Has(IronAttributes.IronThroneSpot, 4);
            Has(IronAttributes.FiefdomSpot, 2);
            Has(IronAttributes.KingsCourtSpot, 4);
			// This house has two garrisons, so the list is written out directly; the
			// single-garrison houses build theirs from ListUtil.Only instead.
			Has(IronAttributes.GarrisonID, new System.Collections.Generic.List<ArchetypeID> { DragonstoneGarrison.archID, ADWDStormsEndGarrison.archID });
			Has(IronAttributes.Deck, new System.Collections.Generic.List<ArchetypeID> { ADWDManceRayder.archID, ADWDMelisandre.archID, ADWDSerAxellFlorent.archID, ADWDSerDavosSeaworth.archID, ADWDBastardofNightsong.archID, ADWDJonSnow.archID, ADWDStannisBaratheon.archID});
		}
	}
}
