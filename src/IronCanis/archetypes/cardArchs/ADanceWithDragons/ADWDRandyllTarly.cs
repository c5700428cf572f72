/*
 * Defines a Tyrell house card archetype with strength 3, no ability and no description text,
 * carrying two sword icons.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDRandyllTarly : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(221L);

        public ADWDRandyllTarly() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_randylltarly.name"));
            Has(IronAttributes.Image, "T_crd_2_tyrell_randyll");
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            // Sets two swords and no Fortifications attribute, unlike ADWDMaceTyrell, which sets
            // one of each.
            Has(IronAttributes.Swords, 2);
        }
    }
}
