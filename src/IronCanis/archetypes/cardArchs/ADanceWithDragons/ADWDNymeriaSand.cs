/*
 * Defines a Martell house card archetype with strength 0 and no ability, whose nonzero values come
 * only from one fortification and one sword icon.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDNymeriaSand : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(227L);

        public ADWDNymeriaSand() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_nymeriasand.name"));
            Has(IronAttributes.Image, "T_crd_2_martell_nymeria");
            // With strength 0 and no AbilityIDs, the Fortifications and Swords attributes below
            // are the only nonzero values this card sets.
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Martell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Fortifications, 1);
            Has(IronAttributes.Swords, 1);
        }
    }
}
