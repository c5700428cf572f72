/*
 * Declares a Lannister house card archetype with strength 2 and two fortifications, all set as
 * fixed attributes in the constructor, with no abilities and no description.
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
    public class TheHound : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(59);

        public TheHound()
        {
            this.archetypeID = archID;

            // Set after archetypeID is assigned from the static field, so the attribute and the
            // field both hold 59.
            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("thehound.title"));
            this.Has<string>(IronAttributes.Image, "T_crd_lannister_sandor");
            this.Has<int>(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Lannister);
            this.Has(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int>(IronAttributes.Fortifications, 2);
        }
    }
}
