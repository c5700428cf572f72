/*
 * Defines the Sea of Storms Westeros card archetype: phase 3, Westeros frame, flagged as a
 * wildling attack, with the single ability SeaofStormsAbility. Unlike the house cards it sets no
 * strength or house. It has no onAbilityCreated override, so this class gives its ability no
 * HouseAbilityType.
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

    public class SeaofStorms : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(44);

        public SeaofStorms()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("seaofstorms.title"));
            Has(IronAttributes.Description, new LocalizableText("seaofstorms.description"));
            Has(IronAttributes.Image, "T_crd_westeros_seaofstorms");
            Has(IronAttributes.Phase, 3);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SeaofStormsAbility.AbilityID });
        }
    }
}
