/*
 * Describes House Martell's starting setup under archetype ID 346. The constructor stores supply
 * and score, the nodes where its footmen, ship, knights and power tokens begin, its three track
 * positions, its garrison and a deck of seven Martell card archetypes, all as attributes.
 */
using System.Collections.Generic;
using IronCanis.match.ai;
using Canis.attributes;
using Canis.utils;
using System.Linq;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.entities;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.cardArchs;
using IronCanis.abilities.WesterosAbilities;
using Canis.utils.localization;
using Canis.utils.ids;
using IronCanis.match;
using Utils;

namespace IronCanis.archetypes.houseArchs.ADanceWithDragons
{
    public class TutorialDWDWithNormalStartingMartell : IronArchetype
    {
        public static readonly ArchetypeID archID = new ArchetypeID(346);

        public TutorialDWDWithNormalStartingMartell () {
            archetypeID = archID;
            // The display name's text key is the enum member's name, so renaming
            // FamilyHouses.Martell changes the key that is looked up.
            Has(TCAttributes.Name, new LocalizableText(FamilyHouses.Martell.ToString()));
			Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Martell);
            Has<int?>(IronAttributes.Supply, 4);
            Has<int?>(IronAttributes.Score, 3);
            Has(IronAttributes.StartingFootmen, new IronNodeIndex[] {IronNodeIndex.SaltShore, IronNodeIndex.Sunspear, IronNodeIndex.TheBoneway});
            Has(IronAttributes.StartingShips, new IronNodeIndex[] { IronNodeIndex.Sunspear });
            Has(IronAttributes.StartingKnights, new IronNodeIndex[] {IronNodeIndex.Sunspear, IronNodeIndex.Yronwood});
            Has(IronAttributes.StartingPowerTokens, new IronNodeIndex[] { IronNodeIndex.PrincesPass, IronNodeIndex.Starfall });
            Has<int?>(IronAttributes.IronThroneSpot, 5);
            Has<int?>(IronAttributes.FiefdomSpot, 1);
            Has<int?>(IronAttributes.KingsCourtSpot, 1);
            // ListUtil.Only wraps the single garrison ID and ToList turns it into a List, the same
            // type the Tyrell setup stores for its two garrisons.
            Has(IronAttributes.GarrisonID, ListUtil.Only(SunspearGarrison.archID).ToList());
            // Cards are referenced through their static archID fields, so the deck follows any
            // change to a card's ID.
            Has(IronAttributes.Deck, new List<ArchetypeID> {
                DoranMartell.archID,
                ArianneMartell.archID,
                NymeriaSand.archID,
                Darkstar.archID,
                ObaraSand.archID,
                AreoHotah.archID,
                TheRedViper.archID
            });
        }
    }
}
