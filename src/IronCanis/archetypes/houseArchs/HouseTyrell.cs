/*
 * Builds the full Tyrell house archetype under ID 119. Its constructor uses the same sequence of
 * Has calls as the Stark house, with different values: name and house, supply and score, starting
 * footmen, ship and knight nodes, three track positions, a Highgarden garrison and a seven-card
 * deck. The static archID is the value the constructor copies into archetypeID.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.houseArchs {
    public class HouseTyrell : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(119);

        public HouseTyrell() {
            archetypeID = archID;
            
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Tyrell.ToString()));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Tyrell);
            
            Has<int?>(IronAttributes.Supply, 2);
            Has<int?>(IronAttributes.Score, 1);
            
            // Highgarden and the Dornish Marches each get one footman, and Highgarden also gets
            // the knight.
            Has<IronNodeIndex[]>(IronAttributes.StartingFootmen, new[] { IronNodeIndex.Highgarden, IronNodeIndex.DornishMarches } );
            Has<IronNodeIndex[]>(IronAttributes.StartingShips, new[] { IronNodeIndex.RedwyneStraits } );
            Has<IronNodeIndex[]>(IronAttributes.StartingKnights, new[] { IronNodeIndex.Highgarden } );
            
            // The three track positions here are Iron Throne 5, fiefdom 1 and king's court 4, the
            // same three values the Tyrell vassal archetype uses.
            Has<int?>(IronAttributes.IronThroneSpot, 5);
            Has<int?>(IronAttributes.FiefdomSpot, 1);
            Has<int?>(IronAttributes.KingsCourtSpot, 4);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { HighGardenGarrison.archID }.ToList());
            // Seven Tyrell card IDs form the deck, converted from an array to a List by ToList.
            Has<List<ArchetypeID>>(IronAttributes.Deck, new[] {
                QueenofThorns.archID, AlesterFlorent.archID, MargaeryTyrell.archID, SerGarlanTyrell.archID, RandyllTarly.archID,
                SerLorasTyrell.archID, MaceTyrell.archID
            }.ToList());
        }
    }
}
