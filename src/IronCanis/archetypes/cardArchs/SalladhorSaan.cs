/*
 * Defines the Salladhor Saan house card archetype, a Baratheon card of strength 1 with one
 * ability, SalladhorSaanAbility. onAbilityCreated tags that ability with the PostCardsChosen house
 * ability type. The AI card-text value is fixed rather than computed from the combat.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.abilities.WesterosAbilities;
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using IronCanis.match.ai;
    using Canis.utils.localization;

    public class SalladhorSaan : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(43);

        public SalladhorSaan()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("salladhorsaan.title"));
            Has(IronAttributes.Description, new LocalizableText("salladhorsaan.description"));
            Has(IronAttributes.Image, "T_crd_baratheon_salladhor");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SalladhorSaanAbility.AbilityID });

        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The AbilityIDs list holds one entry, and only index 0 is handled; any other index is
            // left untouched.
            switch (index)
            {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        /// <summary>
        /// Returns 0 for every AICombatInformation, and reads neither the player nor the enemy.
        /// </summary>
        public override int cardTextValue(AICombatInformation info)
        {
            return 0;
        }
    }
}
