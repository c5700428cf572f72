/*
 * Defines a Stark house card archetype with strength 3 and one ability that resolves after cards
 * are chosen. Its AI sword count and card-text score both depend on whether the same hand also
 * holds a card with ADWDReek's archetype ID.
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
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDRamsayBolton : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(249L);

        public ADWDRamsayBolton() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_ramsaybolton.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_ramsaybolton.description"));
            Has(IronAttributes.Image, "T_crd_2_stark_ramsay");
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_RamsayBoltonAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        /// <summary>
        /// Reports 3 swords to the AI only when some card in the player's hand has an ArchID equal
        /// to ADWDReek.archID. The constructor sets no Swords attribute, so this is the only sword
        /// value the class supplies.
        /// </summary>
        public override int getSwords(AICombatInformation info) {
            if (!info.player.Hand.Children.Exists(card => {
                return
                    card.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) ==
                    ADWDReek.archID;
            })) {
                return 0;
            }

            return 3;
        }

        /// <summary>
        /// Uses the same hand test as getSwords, returning 1 or 0. The two lambdas must be kept in
        /// step if the paired card changes.
        /// </summary>
        public override int cardTextValue(AICombatInformation info) {
            if (!info.player.Hand.Children.Exists(card => {
                return
                    card.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) ==
                    ADWDReek.archID;
            })) {
                return 0;
            }

            return 1;
        }
    }
}
