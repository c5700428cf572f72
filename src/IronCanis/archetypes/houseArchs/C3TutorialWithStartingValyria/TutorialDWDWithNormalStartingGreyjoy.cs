/*
 * Sets up a Greyjoy house archetype as fixed attribute data. The constructor copies the static ID
 * into archetypeID and then calls Has once per property: name, house, supply 3, score 1, footmen,
 * ships, one knight, one power token, track spots, the Pyke garrison and seven base card IDs. Only
 * constructor logic is present; instances differ in nothing but identity.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.archetypes.neutralForceTokens;
using Utils;
using IronCanis.archetypes.cardArchs;

namespace IronCanis.archetypes.houseArchs.C3TutorialWithStartingValyria
{
    public class TutorialDWDWithNormalStartingGreyjoy : IronArchetype
    {
        /// <summary>
        /// ID 344 sits between the Baratheon (343) and Lannister (345) tutorial files.
        /// </summary>
        public static readonly ArchetypeID archID = new ArchetypeID(344);

        public TutorialDWDWithNormalStartingGreyjoy() : base()
        {
            archetypeID = archID;
            Has(TCAttributes.Name, new Canis.utils.localization.LocalizableText(FamilyHouses.Greyjoy.ToString()));
            Has(IronAttributes.House, FamilyHouses.Greyjoy);
            Has(IronAttributes.Supply, 3);
            // Score 1 is the lowest starting score among the houses defined here.
            Has(IronAttributes.Score, 1);
            // SearoadMarches appears twice, so three footman entries cover two nodes.
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {
                IronNodeIndex.TheStonyShore, IronNodeIndex.SearoadMarches, IronNodeIndex.SearoadMarches
            });
            // Six ship entries over four sea nodes, with WestSummerSea listed three times.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.SunsetSea, IronNodeIndex.IronmansBay, IronNodeIndex.BayOfIce, IronNodeIndex.WestSummerSea,
            IronNodeIndex.WestSummerSea,IronNodeIndex.WestSummerSea});
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Pyke });
            // The single power token sits on SearoadMarches, which also holds both repeated
            // footman entries.
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.SearoadMarches });
            Has(IronAttributes.IronThroneSpot, 2);
            // FiefdomSpot 0 here, and 0 also appears as the Lannister IronThroneSpot and the
            // Tyrell KingsCourtSpot.
            Has(IronAttributes.FiefdomSpot, 0);
            Has(IronAttributes.KingsCourtSpot, 5);

            Has(IronAttributes.GarrisonID, new List<ArchetypeID>() { PykeGarrison.archID });
            Has(IronAttributes.Deck, new List<ArchetypeID>() { 
                AeronDamphair.archID,
                DagmerCleftjaw.archID,
                AshaGreyjoy.archID,
                BalonGreyjoy.archID,
                TheonGreyjoy.archID,
                VictarionGreyjoy.archID,
                EuronCrowsEye.archID
            });
        }
    }
}
