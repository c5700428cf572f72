/*
 * Defines a Greyjoy house card archetype with strength 1, one fortification and one sword. It sets
 * no description or AbilityIDs and has no overrides, so the card is described only by these
 * attribute values.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs
{
    public class DagmerCleftjaw : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(14);
        
        public DagmerCleftjaw()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("dagmercleftjaw.title"));
            Has(IronAttributes.Image, "T_crd_greyjoy_dagmer");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Greyjoy);
            Has(IronAttributes.CardFrame, CardFrames.House);
            // Fortifications and Swords are each set to 1 here. Darkstar, Eddard and Euron set
            // only Swords.
            Has(IronAttributes.Fortifications, 1);
            Has(IronAttributes.Swords, 1);
        }
    }
}
