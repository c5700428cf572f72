/*
 * Describes the Stark house archetype as constant attribute data. The constructor assigns
 * archetypeID from the static field and then stores, through Has, the name from the enum, supply,
 * score, unit and power token placements, the three track positions, a Winterfell garrison and a
 * deck of seven ADWD card IDs. Its card list uses Bolton and Frey characters under the Stark house
 * value.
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
    public class ADWDStark : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(88);

        public ADWDStark() : base()
        {
            archetypeID = archID;
            Has(TCAttributes.Name, new Canis.utils.localization.LocalizableText(FamilyHouses.Stark.ToString()));
            Has(IronAttributes.House, FamilyHouses.Stark);
            // Supply 2 is below Lannister's 5 and Martell's and Tyrell's 4 among the ADWD houses.
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 3);
            // TheTwins is listed twice, giving four footman entries over three nodes.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {
                IronNodeIndex.Winterfell, IronNodeIndex.MoatCailin, IronNodeIndex.TheTwins, IronNodeIndex.TheTwins
            });
            // Winterfell and MoatCailin also appear among the footmen, and MoatCailin again among
            // the power tokens on the next line.
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Winterfell, IronNodeIndex.WhiteHarbor, IronNodeIndex.MoatCailin });
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.MoatCailin, IronNodeIndex.WidowsWatch });
            Has(IronAttributes.IronThroneSpot, 3);
            Has(IronAttributes.FiefdomSpot, 5);
            Has(IronAttributes.KingsCourtSpot, 2);

            Has(IronAttributes.GarrisonID, new List<ArchetypeID>() { WinterfellGarrison.archID });
            // Seven card IDs, the same deck length every house file here uses.
            Has(IronAttributes.Deck, new List<ArchetypeID>() { 
                ADWDRooseBolton.archID,
                ADWDRamsayBolton.archID,
                ADWDReek.archID,
                ADWDWalderFrey.archID,
                ADWDBlackWalder.archID,
                ADWDSteelshanksWalton.archID,
                ADWDDamonDanceForMe.archID
            });
        }
    }
}
