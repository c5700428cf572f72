/*
 * Defines the Ser Rodrick Cassel house card archetype as plain attribute data: Stark, strength 1,
 * house frame, and 2 fortifications instead of swords. Like Garlan, Gregor and Jaime, it sets no
 * description or abilities and overrides nothing from IronArchetype.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.localization;

    public class SerRodrickCassel : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(51);

        public SerRodrickCassel()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("serrodrickcassel.title"));
            Has(IronAttributes.Image, "T_crd_stark_rodrik");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Fortifications, 2);

        }
    }
}
