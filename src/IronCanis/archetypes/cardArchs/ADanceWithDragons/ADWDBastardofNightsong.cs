/*
 * Declares a house card archetype with no abilities. Its constructor records the ID, localized
 * name key, image, strength 2, Baratheon house, house frame and 1 fortification as attributes.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDBastardofNightsong : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(245);

        public ADWDBastardofNightsong() {

            // Set first so the ArchID attribute two lines below receives this value rather than an
            // unset field.
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_bastardofnightsong.name"));

            this.Has(IronAttributes.Image, "T_crd_2_baratheon_bastard");
            this.Has(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Baratheon);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.Fortifications, 1);
        }

    }
}
