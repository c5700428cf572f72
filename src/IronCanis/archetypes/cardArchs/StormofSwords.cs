/*
 * Defines the Storm of Swords Westeros card archetype: phase 3, Westeros frame, flagged as a
 * wildling attack, with the single ability StormofSwordsAbility. It sets no strength or house.
 * With no onAbilityCreated override, this class gives its ability no HouseAbilityType.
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

    public class StormofSwords : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(55);

        public StormofSwords()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("stormofswords.title"));
            Has(IronAttributes.Description, new LocalizableText("stormofswords.description"));
            Has(IronAttributes.Image, "T_crd_westeros_stormofswords");
            Has(IronAttributes.Phase, 3);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { StormofSwordsAbility.AbilityID });
        }
    }
}
