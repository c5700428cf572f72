/*
 * Defines a Martell house card archetype with strength 1 and one ability, tagged PostCardsChosen
 * when created. It also overrides the sword and fortification counts read from an
 * AICombatInformation. Each count is 1 only when the player is on the matching side of the combat
 * and that side's support list is empty.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;
using System;
using System.Collections.Generic;
using Utils;
using static IronCanis.data.attributes.IronAttributes;
using static IronCanis.data.CardFrames;
using static IronCanis.data.FamilyHouses;
using static IronCanis.data.attributes.HouseCardAbilities;

namespace IronCanis.archetypes.cardArchs
{
    public class NymeriaSand : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(31);

		public NymeriaSand() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("nymeriasand.title"));
        	Has(Description, new LocalizableText("nymeriasand.description"));
        	Has(Image, "T_crd_martell_nymeria");
        	Has(Strength, 1);
        	Has(IronAttributes.House, Martell);
        	Has(CardFrame, CardFrames.House);
        	Has(AbilityIDs, new List<AbilityID> {NymeriaSandAbility.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
			// The card lists a single ability, so index 0 is that ability and is the only one
			// tagged.
			if(index.Equals(0)) {
				ability.Has(HouseAbilityType, PostCardsChosen);
			}
        }
        /// <summary>
        /// Compares the player's AccountID with the combat's attacker. For example, an attacker
        /// with an empty AttackingSupport gets 1; the same attacker with any support, or a
        /// defender, gets 0.
        /// </summary>
        public override int getSwords(AICombatInformation info) {
        	if(info.player.AccountID == info.combatInfo.Attacker && ListUtil.IsEmpty(info.combatInfo.AttackingSupport)) {
				return 1;
			}
			return 0;
        }
		/// <summary>
		/// Mirrors getSwords for the defending side: a defender whose DefendingSupport is empty
		/// gets 1, while an attacker or a supported defender gets 0.
		/// </summary>
		public override int getFortifications(AICombatInformation info) {
        	if(info.player.AccountID == info.combatInfo.Defender && ListUtil.IsEmpty(info.combatInfo.DefendingSupport)) {
				return 1;
			}
			return 0;
        }
    }
}
