/*
 * Defines a Baratheon house card with strength 0 whose one ability resolves after cards are
 * chosen. It gives the AI a score built from the wildling track and the strength at the contested
 * node.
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
    public class ADWDManceRayder : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(242L);

        public ADWDManceRayder() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_mancerayder.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_mancerayder.description"));
            Has(IronAttributes.Image, "T_crd_2_baratheon_mance");
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_ManceRayderAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        /// <summary>
        /// Scores the card for the AI as the wildling strength minus a strength at the attacked
        /// node. The wildling strength is read from IronConstants.WildlingDefaultData at the
        /// playmat's WildlingIndex, which is 0 when unset. For example, wildling 6 against a node
        /// value of 4 gives 2, and the result goes negative when the node value is larger.
        /// </summary>
        public override int cardTextValue(AICombatInformation info) {
            IronPlaymat playmat = (IronPlaymat) info.player.Match.Playmat;
            int wildlingIndex = playmat.GetAttributeValue(IronAttributes.WildlingIndex, 0);
            int wildlingStrength = IronConstants
                .WildlingDefaultData[wildlingIndex];
            Entity attacked = info.attackingLocation(info.player.Match);

            // The defender branch subtracts the defense value for the enemy's house. A null
            // combatInfo falls through to the attacker branch, which subtracts
            // GetAttackPowerForNode for the player's own house.
            if (info.combatInfo != null && info.player.AccountID == info.combatInfo.Defender) {
                int defenderStrength = playmat.GetDefenseValueForNode(info.enemy.ourHouse, attacked);
                return wildlingStrength - defenderStrength;
            } else {

                int attackerStrength =
                    playmat.GetAttackPowerForNode(info.player.ourHouse, attacked, 0, true, false);
                return wildlingStrength - attackerStrength;
            }
        }
    }
}
