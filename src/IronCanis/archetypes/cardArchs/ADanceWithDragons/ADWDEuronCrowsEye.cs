/*
 * Defines a Greyjoy house card of strength 4 with a single ability, which onAbilityCreated tags
 * with the PostCardsChosen house ability type. cardTextValue lets the AI score the card text by
 * comparing where the player's house and the enemy's house sit among the playmat's fiefdoms.
 */
using System.Collections.Generic;
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.match.entities;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDEuronCrowsEye : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(255);

        public ADWDEuronCrowsEye() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_euroncrowseye.name"));
            this.Has(IronAttributes.Description, new LocalizableText("adwd_euroncrowseye.description"));

            this.Has(IronAttributes.Image, "T_crd_2_greyjoy_euron");
            this.Has(IronAttributes.Strength, 4);
            this.Has(IronAttributes.House, FamilyHouses.Greyjoy);
            this.Has(IronAttributes.CardFrame, CardFrames.House);
            
            this.Has(IronAttributes.AbilityIDs, new List<AbilityID> {
                ADWD_EuronCrowsEyeAbility.AbilityID
            });
        }

        /// <summary>
        /// Only index 0, the position of the one listed ability, receives the house ability type.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            switch (index) {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        public override int cardTextValue(AICombatInformation info) {
            // The explicit cast throws InvalidCastException if the match's playmat is not an
            // IronPlaymat.
            var playmat = (IronPlaymat)info.player.Match.Playmat;
            // A player without a House attribute is looked up as FamilyHouses.None, and the same
            // applies to the enemy on the next line.
            var mainIndex = playmat.GetFiefdomIndex(info.player.GetAttributeValue(IronAttributes.House, FamilyHouses.None));
            var enemyIndex = playmat.GetFiefdomIndex(info.enemy.GetAttributeValue(IronAttributes.House, FamilyHouses.None));

            // Returns 1 only when the player's index is strictly greater than the enemy's: indices
            // 3 and 1 give 1, while equal indices such as 2 and 2 give 0.
            if(mainIndex <= enemyIndex) {
                return 0;
            }else {
                return 1;
            }
        }
    }
}
