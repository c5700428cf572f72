/*
 * Sets up the Martell house archetype as static data. The constructor copies the shared static ID
 * into archetypeID, then registers the house's name, supply 4, score 3, unit placements, two power
 * tokens, track spots, the Sunspear garrison and seven card IDs, each through a separate Has call.
 * Only the constructor carries logic, and it holds no state beyond these attribute values.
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
    public class ADWDMartell : IronArchetype
    {
        /// <summary>
        /// Kept static so setup and card code can point at Martell by ID alone; 87 is unique among
        /// the houses defined in this folder.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(87);

        public ADWDMartell() : base()
        {
            archetypeID = archID;
            Has(TCAttributes.Name, new Canis.utils.localization.LocalizableText(FamilyHouses.Martell.ToString()));
            Has(IronAttributes.House, FamilyHouses.Martell);
            Has(IronAttributes.Supply, 4);
            Has(IronAttributes.Score, 3);
            // Three footmen on three distinct nodes, one entry each.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {
                IronNodeIndex.SaltShore, IronNodeIndex.Sunspear, IronNodeIndex.TheBoneway
            });
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.Sunspear });
            // Sunspear appears once each in the footmen, ship and knight arrays. Yronwood appears
            // only here.
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Sunspear, IronNodeIndex.Yronwood });
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.PrincesPass, IronNodeIndex.Starfall });
            Has(IronAttributes.IronThroneSpot, 5);
            Has(IronAttributes.FiefdomSpot, 1);
            Has(IronAttributes.KingsCourtSpot, 1);

            // A single-entry list, as Lannister, Stark and Greyjoy use; Tyrell, C3 Lannister and
            // Baratheon list two garrisons.
            Has(IronAttributes.GarrisonID, new List<ArchetypeID>() { SunspearGarrison.archID });
            Has(IronAttributes.Deck, new List<ArchetypeID>() { 
                ADWDNymeriaSand.archID,
                ADWDQuentynMartell.archID,
                ADWDSerGerrisDrinkwater.archID,
                ADWDBigMan.archID,
                ADWDBastardofGodsgrace.archID,
                ADWDAreoHotah.archID,
                ADWDDoranMartell.archID
            });
        }
    }
}
