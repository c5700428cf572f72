/*
 * Declares a house card archetype with no abilities. Its constructor records the ID, localized
 * name key, image, strength 2, Martell house, house frame and 1 fortification as attributes.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDBastardofGodsgrace : IronArchetype {

        /// <summary>
        /// Static, so all instances share one ID, and the constructor copies it into ArchID.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(231);

        public ADWDBastardofGodsgrace() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_bastardofgodsgrace.name"));

            this.Has(IronAttributes.Image, "T_crd_2_martell_bastard");
            this.Has(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Martell);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.Fortifications, 1);
        }

    }
}
