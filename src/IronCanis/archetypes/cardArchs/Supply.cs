/*
 * Defines the Supply Westeros card archetype: phase 1, Westeros frame, with the single ability
 * SupplyAbility. Unlike Sea of Storms and Storm of Swords, it does not set IsWildlingAttack, and
 * it has no onAbilityCreated override.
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

    public class Supply : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(56);

        public Supply()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("supply.title"));
            Has(IronAttributes.Description, new LocalizableText("supply.description"));
            Has(IronAttributes.Image, "T_crd_westeros_supply");
            Has(IronAttributes.Phase, 1);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SupplyAbility.AbilityID });
        }
    }
}
