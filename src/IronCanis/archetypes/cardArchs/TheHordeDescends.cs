/*
 * Defines a Wildling-framed card archetype with separate winning and losing description texts and
 * three abilities. The constructor stores the static ID and the card's attributes. The
 * onAbilityCreated override then adds one extra flag to the ability at index 2.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs
{
    public class TheHordeDescends : IronArchetype
    {
        /// <summary>
        /// Shared by every instance. The constructor copies it into both archetypeID and the ArchID
        /// attribute, so both hold 58 unless this static is reassigned before construction.
        /// </summary>
        public  static ArchetypeID archID = new ArchetypeID(58);

        public TheHordeDescends()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("thehordedescends.title"));
            this.Has(IronAttributes.CardFrame, CardFrames.Wildling);
            this.Has(IronAttributes.Description, new LocalizableText("thehordedescends.winningdescription"));
            this.Has(IronAttributes.Description2, new LocalizableText("thehordedescends.losingdescription"));
            this.Has<string>(IronAttributes.Image, "T_crd_Wildling_thehordedescends");

            // Three IDs are listed, so index 2 in onAbilityCreated lines up with
            // TheHordeDescendsAbility2 only if abilities are created in list order.
            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                TheHordeDescendsAbility0.AbilityID,
                TheHordeDescendsAbility1.AbilityID,
                TheHordeDescendsAbility2.AbilityID
            });

        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            //Assign some extra fields to the last ability
            if (index == 2)
            {
                ability.Has(IronAttributes.SimultaneousWildlingLoss, true);

            }

        }
    }
}
