/*
 * Defines a two-strength Arryn house card with two fortifications and no sword, description or
 * ability; the constructor only sets attributes.
 */
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.utils.ids;
using Canis.attributes;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCNestorRoyce : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(265);

        public AFFCNestorRoyce() : base()
        {
            // Order matters: the next line reads archetypeID, so it must already hold archID.
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("affc_nestorroyce.name"));
            Has(IronAttributes.Image, "T_crd_3_arryn_nestor");
            Has(IronAttributes.Strength, 2);

            Has(IronAttributes.House, FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Fortifications, 2);
        }
    }
}
