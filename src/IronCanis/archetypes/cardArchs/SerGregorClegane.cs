/*
 * Defines the Ser Gregor Clegane house card archetype as plain attribute data: Lannister, strength
 * 3, house frame and 3 swords. It has no description and no abilities, and it overrides nothing
 * from IronArchetype.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.localization;

    public class SerGregorClegane : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(47);

        public SerGregorClegane()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("sergregorclegane.title"));
            Has(IronAttributes.Image, "T_crd_lannister_gregor");
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 3);

        }
    }
}
