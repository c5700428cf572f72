/*
 * Defines a Stark house card archetype with strength 4 and two swords. It has no abilities,
 * description or overrides.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class EddardStark : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(18);
            
        public EddardStark()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("eddardstark.title"));
            Has(IronAttributes.Image, "T_crd_stark_eddard");
            Has(IronAttributes.Strength, 4);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            // Two swords, where the other plain house archetypes shown set one.
            Has(IronAttributes.Swords, 2);
        }
    }
}
