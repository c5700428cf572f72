/*
 * Defines the Blackfish house card archetype: Stark, strength 1, house frame, localized title and
 * description, and one ability, TheBlackfishAbility. onAbilityCreated tags that ability as
 * PostCardsChosen. The card overrides no AI hooks, so its AI values come from IronArchetype.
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
    public class TheBlackfish : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(57);

        public TheBlackfish()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("theblackfish.title"));
            Has(IronAttributes.Description, new LocalizableText("theblackfish.description"));
            Has(IronAttributes.Image, "T_crd_stark_blackfish");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { TheBlackfishAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The AbilityIDs list holds one entry, and only index 0 is handled; any other index
            // leaves the ability without a HouseAbilityType.
            switch (index)
            {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }
    }
}
