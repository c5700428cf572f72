/*
 * Sets up the Lannister house archetype for this card set as fixed data. The constructor first
 * copies the static ID into archetypeID. It then records each property through Has: name, house,
 * supply, score, starting units and power tokens, the three track spots, one garrison and a
 * seven-card deck. Nothing else runs, so every value is settled as soon as an instance is built.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.archetypes.neutralForceTokens;
using Utils;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons
{
    public class ADWDLannister : IronArchetype
    {
        /// <summary>
        /// Static, so other code can name this house by ID without creating an instance. The four
        /// houses in this folder take 86 through 89.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(86);

        public ADWDLannister() : base()
        {
            archetypeID = archID;
            Has(TCAttributes.Name, new Canis.utils.localization.LocalizableText(FamilyHouses.Lannister.ToString()));
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.Supply, 5);
            Has(IronAttributes.Score, 4);
            // Riverrun and KingsLanding each appear twice, so six entries cover four nodes.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {
                IronNodeIndex.Lannisport, IronNodeIndex.Riverrun, IronNodeIndex.Riverrun,
                IronNodeIndex.Harrenhal, IronNodeIndex.KingsLanding, IronNodeIndex.KingsLanding
            });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.TheGoldenSound });
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.StoneySept, IronNodeIndex.Blackwater });
            Has(IronAttributes.IronThroneSpot, 0);
            Has(IronAttributes.FiefdomSpot, 4);
            Has(IronAttributes.KingsCourtSpot, 3);

            Has(IronAttributes.GarrisonID, new List<ArchetypeID>() { LannisportGarrison.archID });
            // The deck refers to the ADWD-prefixed card archetypes, while the C3 and tutorial
            // Lannister files use the unprefixed ones from cardArchs.
            Has(IronAttributes.Deck, new List<ArchetypeID>() { 
                ADWDCerseiLannister.archID,
                ADWDSerKevanLannister.archID,
                ADWDSerJaimeLannister.archID,
                ADWDQyburn.archID,
                ADWDSerIlynPayne.archID,
                ADWDSerAddamMarbrand.archID,
                ADWDDavenLannister.archID
            });
        }
    }
}
