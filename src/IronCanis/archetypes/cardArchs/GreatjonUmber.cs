/*
 * Defines a Stark house card archetype with strength 2 and one sword. It has no abilities,
 * description or overrides.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class GreatjonUmber : IronArchetype
    {
        /// <summary>
        /// Static so the ID can be read without an instance; the constructor writes it to
        /// archetypeID and the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(22);
            
        public GreatjonUmber()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("greatjonumber.title"));
            Has(IronAttributes.Image, "T_crd_stark_greatjon");
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 1);
        }
    }
}
