/*
 * Declares a house card archetype with no abilities. Its constructor records the ID, localized
 * name key, image, strength 1, Lannister house, house frame and 1 fortification as attributes.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDCerseiLannister : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(240);

        public ADWDCerseiLannister() {

            // Must precede the ArchID attribute line, which passes this field as its value.
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_cerseilannister.name"));

            this.Has(IronAttributes.Image, "T_crd_2_lannister_cersei");
            this.Has(IronAttributes.Strength, 1);
            this.Has(IronAttributes.House, FamilyHouses.Lannister);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.Fortifications, 1);
        }

    }
}
