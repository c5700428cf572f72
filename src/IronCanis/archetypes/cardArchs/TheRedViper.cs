/*
 * Declares a Martell house card archetype with strength 4, one fortification and two swords, all
 * set as fixed attributes in the constructor; it lists no abilities and no description.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities;

namespace IronCanis.archetypes.cardArchs
{
    public class TheRedViper : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(61);

        public TheRedViper()
        {
            this.archetypeID = archID;

            // Written after archetypeID is assigned, so the attribute carries 61 from the static
            // field.
            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("theredviper.title"));
            this.Has<string>(IronAttributes.Image, "T_crd_martell_theredviper");
            this.Has<int>(IronAttributes.Strength, 4);
            this.Has(IronAttributes.House, FamilyHouses.Martell);
            this.Has(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int>(IronAttributes.Fortifications, 1);
            this.Has<int>(IronAttributes.Swords, 2);
        }
    }
}
