/*
 * Defines a Tyrell house card archetype with strength 1 that lists no ability IDs and sets
 * IgnoreText. It has neither an onAbilityCreated override nor an AI scoring override.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDQueenofThorns : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(226L);

        public ADWDQueenofThorns() {
            this.archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("adwd_queenofthorns.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_queenofthorns.description"));
            Has(IronAttributes.Image, "T_crd_2_tyrell_queen");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            // This flag is set on the card itself. It sits alongside a Description key, and the
            // two are separate attributes.
            Has(IronAttributes.IgnoreText, true);
        }
    }
}
