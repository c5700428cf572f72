/*
 * Defines the Ser Kevan Lannister house card archetype: Lannister, strength 1, with one ability
 * that onAbilityCreated tags as PostCardsChosen. For the AI, its card-text value scales with how
 * many entries SerKevanLannisterAbility.GetFootmen returns for the current match.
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

    public class SerKevanLannister : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(49);

        public SerKevanLannister()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("serkevanlannister.title"));
            Has(IronAttributes.Description, new LocalizableText("serkevanlannister.description"));
            Has(IronAttributes.Image, "T_crd_lannister_kevan");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SerKevanLannisterAbility.AbilityID });

        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 0 is tagged, and the AbilityIDs list above holds that single entry.
            switch (index)
            {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        /// <summary>
        /// The value equals the count GetFootmen returns for the player's match, computed fresh on
        /// each call. For example, three returned footmen give 3, and none give 0. The enemy in
        /// info is not consulted.
        /// </summary>
        public override int cardTextValue(AICombatInformation info)
        {
            return SerKevanLannisterAbility.GetFootmen(info.player.Match).Count;
        }
    }
}
