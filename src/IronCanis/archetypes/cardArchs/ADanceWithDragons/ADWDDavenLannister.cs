/*
 * Declares a house card archetype with no abilities. Its constructor stores the ID, localized name
 * key, image, strength 2, Lannister house, house frame and 1 sword as attributes.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDDavenLannister : IronArchetype {

        /// <summary>
        /// Static, so every instance shares this ID, and the constructor copies it into ArchID.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(236);

        public ADWDDavenLannister() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_davenlannister.name"));

            this.Has(IronAttributes.Image, "T_crd_2_lannister_daven");
            this.Has(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Lannister);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.Swords, 1);
        }

    }
}
