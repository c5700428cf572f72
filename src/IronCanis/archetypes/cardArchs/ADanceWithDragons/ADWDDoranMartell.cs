/*
 * Defines a Martell house card of strength 4 with a single ability, which onAbilityCreated tags
 * with the PostCardsChosen house ability type. Its AI hooks all depend on the player's hand size:
 * swords and fortifications each equal the number of cards in hand, and the card text value is
 * that count negated.
 */
using System.Collections.Generic;
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDDoranMartell : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(233);

        public ADWDDoranMartell() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_doranmartell.name"));
            this.Has(IronAttributes.Description, new LocalizableText("adwd_doranmartell.description"));

            this.Has(IronAttributes.Image, "T_crd_2_martell_doran");
            this.Has(IronAttributes.Strength, 4);
            this.Has(IronAttributes.House, FamilyHouses.Martell);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID> {
                ADWD_DoranMartellAbility.AbilityID
            });
        }

        /// <summary>
        /// Only index 0, the one ability listed above, is tagged; any other index passes through
        /// unchanged.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            switch (index) {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        /// <summary>
        /// With 3 cards in hand, the AI counts 3 swords, 3 fortifications and a text value of -3.
        /// An empty hand gives 0 for all three.
        /// </summary>
        public override int getSwords(AICombatInformation info) {
            return info.player.Hand.Children.Count;
        }

        public override int getFortifications(AICombatInformation info) {
            return info.player.Hand.Children.Count;
        }

        /// <summary>
        /// Negated, so a larger hand lowers this score even as it raises the sword and
        /// fortification counts above.
        /// </summary>
        public override int cardTextValue(AICombatInformation info) {
            return -info.player.Hand.Children.Count;
        }
    }
}
