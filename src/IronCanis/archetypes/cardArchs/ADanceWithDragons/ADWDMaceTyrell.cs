/*
 * Defines a Tyrell house card archetype with strength 4, no ability list and no description text,
 * carrying one fortification and one sword icon.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDMaceTyrell : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(220L);

        public ADWDMaceTyrell() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("adwd_macetyrell.name"));
            Has(IronAttributes.Image, "T_crd_2_tyrell_mace");
            Has(IronAttributes.Strength, 4);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            // The icon counts are set as plain attributes. With no AbilityIDs and no
            // onAbilityCreated override, the card defines no ability of its own.
            Has(IronAttributes.Fortifications, 1);
            Has(IronAttributes.Swords, 1);
        }
    }
}
