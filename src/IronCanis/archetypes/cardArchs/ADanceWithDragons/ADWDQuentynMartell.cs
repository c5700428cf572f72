/*
 * Defines a Martell house card archetype with strength 1 whose single ability resolves after cards
 * are chosen. Its AI score grows with the number of cards in the player's discard.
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
    public class ADWDQuentynMartell : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(228L);

        public ADWDQuentynMartell() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("adwd_quentynmartell.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_quentynmartell.description"));
            Has(IronAttributes.Image, "T_crd_2_martell_quentyn");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Martell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_QuentynMartellAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        /// <summary>
        /// The score is the number of child entities under the player's Discard, so an empty
        /// discard gives 0 and four discarded cards give 4. Nothing about the current combat or the
        /// opponent is read.
        /// </summary>
        public override int cardTextValue(AICombatInformation info) {
            return info.player.Discard.Children.Count;
        }
    }
}
