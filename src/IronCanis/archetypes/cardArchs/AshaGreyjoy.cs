/*
 * Defines a Greyjoy house card archetype with ID 6 and strength 1, and gives the AI two estimates
 * of its conditional bonus. Both getSwords and getFortifications check whether the evaluating
 * player's own side has empty support, and they return a fixed bonus only in that case.
 */
using System.Collections.Generic;
using IronCanis.match.ai;
using Canis.attributes;
using Canis.utils;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.entities;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.cardArchs;
using IronCanis.abilities.WesterosAbilities;
using Canis.utils.localization;
using Canis.utils.ids;
using IronCanis.match;
using Utils;

namespace IronCanis.archetypes.cardArchs
{
    public class AshaGreyjoy : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (6);

		public AshaGreyjoy ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("ashagreyjoy.title"));
			Has(IronAttributes.Description, new LocalizableText("ashagreyjoy.description"));
			Has (IronAttributes.Image, "T_crd_greyjoy_asha");
			Has<int?> (IronAttributes.Strength, 1);
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Greyjoy);
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.House);
			Has (IronAttributes.AbilityIDs, new List<AbilityID> {
                AshaGreyjoyAbility.AbilityID
            });
			// Marks the card as needing a self-support selection, in addition to its one ability.
			Has<bool?> (IronAttributes.RequiresSelfSupportSelection, true);
		}

		protected override void onAbilityCreated (int index, AbilityDefinition ability)
		{
			if (index == 0) {
				ability.Has<HouseCardAbilities?> (IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
			}
		}
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads: player is attacker and attacking
        /// support is empty, or player is defender and defending support is empty. Example: an
        /// attacker with no supporters gets 2; an attacker with any supporter, or a player on
        /// neither side, gets 0.
        /// </summary>
        public override int getSwords(AICombatInformation info) {
            if (info.player.AccountID == info.combatInfo.Attacker && info.combatInfo.AttackingSupport.IsEmpty() ||
                info.player.AccountID == info.combatInfo.Defender && info.combatInfo.DefendingSupport.IsEmpty()) {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same test as getSwords but returns 1 instead of 2; change both together so the
        /// AI's sword and fortification estimates agree.
        /// </summary>
        public override int getFortifications(AICombatInformation info) {
            if (info.player.AccountID == info.combatInfo.Attacker && info.combatInfo.AttackingSupport.IsEmpty() ||
                info.player.AccountID == info.combatInfo.Defender && info.combatInfo.DefendingSupport.IsEmpty()) {
                return 1;
            }
            return 0;
        }
    }
}
