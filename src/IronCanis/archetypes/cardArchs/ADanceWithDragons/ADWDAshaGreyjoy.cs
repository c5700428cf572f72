/*
 * Declares a house card archetype with no abilities. Its constructor stores the ID, localized name
 * key, image, strength 2, Greyjoy house, house frame and 1 fortification as attributes.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDAshaGreyjoy : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(259);

        public ADWDAshaGreyjoy() {

            // Must run before the ArchID attribute is set, because that line passes this field.
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_ashagreyjoy.name"));

            this.Has(IronAttributes.Image, "T_crd_2_greyjoy_asha");
            this.Has(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Greyjoy);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.Fortifications, 1);
        }

    }
}
