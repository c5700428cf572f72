/*
 * Defines a Tyrell house card with strength 0 and one ability that resolves after cards are
 * chosen. It gives the AI an all-or-nothing score of 0 or 5, which is nonzero only when the player
 * defends their home area or a node holding a Tyrell Power child.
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
    public class ADWDMargaeryTyrell : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(225L);

        public ADWDMargaeryTyrell() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_margaerytyrell.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_margaerytyrell.description"));
            Has(IronAttributes.Image, "T_crd_2_tyrell_margaery");
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Tyrell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_MargaeryTyrellAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        public override int cardTextValue(AICombatInformation info) {
            IronPlaymat playmat = (IronPlaymat) info.player.Match.Playmat;
            Entity attacked = info.attackingLocation(info.player.Match);

            // Scores only when this player is the defender. Attackers, a null combatInfo and nodes
            // that fail the next test all fall to the final return of 0.
            if (info.combatInfo != null && info.player.AccountID == info.combatInfo.Defender) {
                // The node qualifies if it is the player's home area, or if it has a child entity
                // whose IronType is Power and whose House is Tyrell.
                if (info.player.GetHomeArea() == attacked ||
                    attacked.Children.Exists(child => {
                        return child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) ==
                            IronTypes.Power &&
                            child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) ==
                            FamilyHouses.Tyrell;
                    })) {
                    int defenderStrength =
                        playmat.GetDefenseValueForNode(info.enemy.ourHouse, attacked);
                    int defenderFief = playmat.GetFiefdomIndex(info.enemy.ourHouse);
                    int attackerFief = playmat.GetFiefdomIndex(info.player.ourHouse);
                    // This is the threshold for the defense value. It rises to 3 when the enemy's
                    // fiefdom index is 0 and the sword token is flagged Routed.
                    int defenseGoal = 2;

                    if (defenderFief == 0 &&
                        playmat.SwordToken.GetAttributeValue(
                            IronAttributes.Routed, false)) {
                        defenseGoal = 3;
                    }

                    // A lower fiefdom index for the enemy makes the test inclusive. With goal 2
                    // and strength 2, this branch returns 0, while the else branch returns 5
                    // because 2 is not below 2.
                    if (defenderFief < attackerFief) {
                        return (defenderStrength <= defenseGoal ? 0 : 5);
                    } else {
                        return (defenderStrength < defenseGoal) ? 0 : 5;
                    }
                }
            }

            return 0;
        }
    }
}
