/*
 * Defines the Skinchanger Scout wildling card archetype with the wildling frame, an art key, the
 * winning text in Description and the losing text in Description2. Unlike Silence at the Wall, it
 * also carries a list of abilities.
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

    public class SkinchangerScout : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(53);

        public SkinchangerScout()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("skinchangerscout.title"));
            Has(IronAttributes.CardFrame, CardFrames.Wildling);
            Has(IronAttributes.Description,
                new LocalizableText("skinchangerscout.winningdescription"));
            Has(IronAttributes.Description2,
                new LocalizableText("skinchangerscout.losingdescription"));
            Has(IronAttributes.Image, "T_crd_Wildling_skinchangerscout");
            // Three abilities are listed in a fixed order, 0, 1 and 2. There is no
            // onAbilityCreated override, so this class tags none of them with a HouseAbilityType.
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SkinchangerScoutAbility0.AbilityID, SkinchangerScoutAbility1.AbilityID, SkinchangerScoutAbility2.AbilityID });
        }
    }
}
