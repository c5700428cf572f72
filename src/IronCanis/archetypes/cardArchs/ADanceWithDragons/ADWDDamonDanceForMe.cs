/*
 * Declares a house card archetype with no abilities. Its constructor stores the ID, localized name
 * key, image, strength 1, Stark house, house frame and 1 sword as attributes.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDDamonDanceForMe : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(250);

        public ADWDDamonDanceForMe() {

            // Set first so the ArchID attribute below gets this value.
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_damondanceforme.name"));

            this.Has(IronAttributes.Image, "T_crd_2_stark_damon");
            this.Has(IronAttributes.Strength, 1);
            this.Has(IronAttributes.House, FamilyHouses.Stark);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.Swords, 1);
        }

    }
}
