/*
 * Defines the Roose Bolton house card archetype. The constructor registers its ID, localized title
 * and description keys, art key, strength 2, House Stark, the house-card frame and a single
 * ability, RooseBoltonAbility. onAbilityCreated then tags that ability as a LoseCombat house
 * ability.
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

    public class RooseBolton : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(42);

        public RooseBolton()
        {
            archetypeID = archID;
            

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("roosebolton.title"));
            Has(IronAttributes.Description, new LocalizableText("roosebolton.description"));
            Has(IronAttributes.Image, "T_crd_stark_roose");
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { RooseBoltonAbility.AbilityID });
            // Among the cards defined here, only this one also sets RequiresSelfSupportSelection
            // to true.
            Has(IronAttributes.RequiresSelfSupportSelection, true);

        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The AbilityIDs list holds one entry, and only index 0 is handled; any other index
            // leaves the ability without a HouseAbilityType.
            switch (index)
            {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.LoseCombat);
                    break;
            }
        }
    }
}
