/*
 * Defines a Tyrell house card archetype with strength 1 whose one ability resolves after cards are
 * chosen. The AI score for it is a count taken from the ability class itself.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDPaxterRedwyne : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(224L);

        public ADWDPaxterRedwyne() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_paxterredwyne.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_paxterredwyne.description"));
            Has(IronAttributes.Image, "T_crd_2_tyrell_paxter");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_PaxterRedwyneAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        /// <summary>
        /// Returns the Count of what ADWD_PaxterRedwyneAbility.GetShips yields for the player's
        /// match, so the AI estimate and the ability read from one source. For example, three
        /// entries give a score of 3 and none give 0.
        /// </summary>
        public override int cardTextValue(AICombatInformation info) {
            return ADWD_PaxterRedwyneAbility.GetShips(info.player.Match).Count;
        }
    }
}
