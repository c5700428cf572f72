/*
 * Defines the Ser Jaime Lannister house card archetype as plain attribute data: Lannister,
 * strength 2, house frame and 1 sword. It has no description or abilities, and it overrides
 * nothing from IronArchetype.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.localization;

    public class SerJaimeLannister : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(48);

        public SerJaimeLannister()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("serjaimelannister.title"));
            Has(IronAttributes.Image, "T_crd_lannister_jaime");
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 1);

        }
    }
}
