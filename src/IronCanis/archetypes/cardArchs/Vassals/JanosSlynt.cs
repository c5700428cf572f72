/*
 * Declares a Vassal house card with strength 2, two swords and one fortification, all fixed in the
 * constructor, with no abilities, no description and no overrides.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;

namespace IronCanis.archetypes.cardArchs.Vassals
{
    public class JanosSlynt : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(336);

        public JanosSlynt()
        {
            this.archetypeID = archID;

            // Set after archetypeID is assigned, so the attribute and the field both hold 336.
            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("JanosSlynt.title"));
            this.Has<string>(IronAttributes.Image, "T_crd_vassal_janosslynt");
            this.Has<int>(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Vassal);
            this.Has(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int>(IronAttributes.Swords, 2);
            this.Has<int>(IronAttributes.Fortifications, 1);
        }
    }
}
