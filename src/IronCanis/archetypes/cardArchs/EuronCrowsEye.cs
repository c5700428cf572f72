/*
 * Defines a Greyjoy house card archetype with strength 4 and one sword. It has no abilities,
 * description or overrides.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class EuronCrowsEye : IronArchetype
    {
        /// <summary>
        /// Static so the ID can be read without an instance; the constructor copies it into
        /// archetypeID and the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(19);
            
        public EuronCrowsEye()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("euroncrowseye.title"));
            Has(IronAttributes.Image, "T_crd_greyjoy_euron");
            Has(IronAttributes.Strength, 4);
            Has(IronAttributes.House, FamilyHouses.Greyjoy);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 1);
        }
    }
}
