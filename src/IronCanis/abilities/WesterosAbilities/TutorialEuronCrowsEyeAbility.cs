/*
 * Gives the grandparent enough Strength to cover the attacker's lead plus one. The attacker and
 * defender scores are read from the playmat's CombatInfo. Their difference plus one, clamped at
 * zero, becomes a Strength increase tied to CombatDone. The increase action is yielded even when
 * the amount is zero.
 */
namespace IronCanis.abilities.WesterosAbilities 
{
    using math = System.Math;

    using UnityEngine;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;


    
    using Canis;
    using Canis.actions;
    using Action = Canis.actions.Action;
    using Canis.attributes;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.events;
    using Canis.json;
    using Canis.json.events;
    using Canis.messages;
    using Canis.messages.effect;
    using Canis.utils;
	using Canis.utils.ids;
    using Canis.utils.localization;
	
    using Canis.context;				 
using gamelib.IronCanis;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

    public class TutorialEuronCrowsEyeAbility: IronAbilityDefinition 
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "TutorialEuronCrowsEyeAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public TutorialEuronCrowsEyeAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public TutorialEuronCrowsEyeAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
            // The playmat is used as given, without the IronPlaymat cast that the other abilities
            // apply.
            var combatInfo = match.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            var attackScore = combatInfo.AttackerScore(match);
            var defScore = combatInfo.DefenderScore(match);

            // Examples: attacker 5 and defender 3 give 5 - 3 + 1 = 3; attacker 2 and defender 6
            // give -3, clamped to 0; equal scores give 1.
            var diff = math.Max(0, attackScore - defScore + 1);
            
            // The computed amount goes to the grandparent, whichever side it is on, and is tied to
            // CombatDone through Until.
            yield return ActionDecorators.Until(ActionDecorators.Targeting(new IncreaseIntAttr(IronAttributes.Strength, diff, Match), Parent.Parent), new Event("CombatDone"));
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
