/*
 * Defines the Ser Garlan Tyrell house card archetype as plain attribute data: Tyrell, strength 2,
 * house frame and 2 swords. It sets no description and no abilities, and it overrides nothing from
 * IronArchetype.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.abilities.WesterosAbilities;
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.localization;

    public class SerGarlanTyrell : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(46);

        public SerGarlanTyrell()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("sergarlantyrell.title"));
            Has(IronAttributes.Image, "T_crd_tyrell_garlan");
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 2);

        }
    }
}
