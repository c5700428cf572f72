/*
 * Defines a Tyrell house card archetype with strength 4 and one ability. onAbilityCreated tags
 * that ability as an ImmediateChosenAction. cardTextValue gives the combat AI a fixed score for
 * the card's text.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs
{
    public class MaceTyrell : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(25);
            
        public MaceTyrell()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("macetyrell.title"));
            Has(IronAttributes.Description, new LocalizableText("macetyrell.description"));
            Has(IronAttributes.Image, "T_crd_tyrell_mace");
            Has(IronAttributes.Strength, 4);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{MaceTyrellAbility.AbilityID});
        }

        /// <summary>
        /// Only index 0 is tagged, and that matches the single entry in AbilityIDs.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            if (index == 0)
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.ImmediateChosenAction);
        }

        /// <summary>
        /// Unlike CatelynStark, this ignores info entirely. The card's text is worth 1 to the AI on
        /// every board, whatever the attacking location holds.
        /// </summary>
        public override int cardTextValue(AICombatInformation info)
        {
            return 1;
        }
    }
}
