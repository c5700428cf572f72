/*
 * Defines a second campaign Lannister setup under its own archetype ID, 94, so it can coexist with
 * the C1 variant while sharing the Lannister house value and garrison. Compared with C1Lannister
 * it moves the footmen and ships, keeps a single knight at Lannisport, adds StartingSiegeEngines
 * and adds TyrionLannister to the deck. Supply, score and the three spots are unchanged.
 */
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils;
using Canis.utils.ids;
using Canis.utils.localization;
using Utils;
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.archetypes.houseArchs.Campaign
{
    public class C2Lannister : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(94);

        public C2Lannister()
        {
            archetypeID = archID;

            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Lannister.ToString()));

            Has(IronAttributes.House, FamilyHouses.Lannister);
            
            Has(IronAttributes.Supply, 2);
            Has(IronAttributes.Score, 1);
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] { IronNodeIndex.Lannisport, IronNodeIndex.StoneySept, IronNodeIndex.TheMountainsOfTheMoon });
            // Lannisport is named in the footman, ship and knight arrays, so one node appears in
            // three unit lists.
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.Lannisport, IronNodeIndex.TheGoldenSound });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] { IronNodeIndex.Lannisport });
            // Of the setups shown, only this one records StartingSiegeEngines, with a single entry
            // at Riverrun.
            Has(IronAttributes.StartingSiegeEngines, new IronNodeIndex[] { IronNodeIndex.Riverrun });
            Has(IronAttributes.IronThroneSpot, 1);
            Has(IronAttributes.FiefdomSpot, 5);
            Has(IronAttributes.KingsCourtSpot, 0);

            Has(IronAttributes.GarrisonID, ListUtil.Only(LannisportGarrison.archID).ToList());
            
            Has(IronAttributes.Deck, new List<ArchetypeID> {
                CerseiLannister.archID,
                SerKevanLannister.archID,
                TyrionLannister.archID,
                TheHound.archID,
                SerJaimeLannister.archID,
                SerGregorClegane.archID,
                TywinLannister.archID
            });
        }
    }
}
