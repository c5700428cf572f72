/*
 * Defines a Martell house card archetype with strength 2 and one sword. It sets no description or
 * abilities, and like the other plain house cards it needs no overrides.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class Darkstar : IronArchetype
    {
        /// <summary>
        /// This ID is 15 while DarkWingsDarkWords uses 16, so IDs do not follow file order.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(15);
        
        public Darkstar()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("darkstar.title"));
            Has(IronAttributes.Image, "T_crd_martell_darkstar");
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.House, FamilyHouses.Martell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 1);
        }
    }
}
