/*
 * Defines a blank placeholder card archetype with strength 0, no house and no abilities. It still
 * uses the House frame.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class EmptyArchetype : IronArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(350);
            
        public EmptyArchetype()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("emptyarchetype.title"));
            Has(IronAttributes.Image, "T_crd_none_blank");
            Has(IronAttributes.Strength, 0);
            // FamilyHouses.None is also the fallback that CatelynStark.cardTextValue uses when a
            // child has no House attribute.
            Has(IronAttributes.House, FamilyHouses.None);
            Has(IronAttributes.CardFrame, CardFrames.House);
        }
    }
}
