/*
 * Defines the Ser Loras Tyrell house card archetype: Tyrell, strength 3, house frame, localized
 * title and description, and one ability, SerLorasTyrellAbility. onAbilityCreated tags that
 * ability AfterCombat, while the other ability-bearing house cards in this set use PostCardsChosen
 * or LoseCombat. It defines no AI overrides.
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

    public class SerLorasTyrell : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(50);

        public SerLorasTyrell()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("serlorastyrell.title"));
            Has(IronAttributes.Description, new LocalizableText("serlorastyrell.description"));
            Has(IronAttributes.Image, "T_crd_tyrell_loras");
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SerLorasTyrellAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 0 is handled; an ability at any other index gets no HouseAbilityType from
            // this class.
            switch (index)
            {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.AfterCombat);
                    break;
            }
        }
    }
}
