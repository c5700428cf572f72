/*
 * Gives the grandparent 1 Strength, tied to CombatDone, when the opponent's house has a lower Iron
 * Throne index than the owner's house. Which player is "current" and which is the opponent depends
 * on whether the grandparent is the attacking card. Each player's house is read from their player
 * entity and turned into a throne index by the playmat.
 */
namespace IronCanis.abilities.WesterosAbilities 
{
    using math = System.Math;

    using UnityEngine;

    using System;
    using System.Collections;
    using System.Collections.Generic;


    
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

    public class StannisBaratheonAbility: IronAbilityDefinition 
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "StannisBaratheonAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public StannisBaratheonAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public StannisBaratheonAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
            var playmat = (IronPlaymat) Match.Playmat;

			var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            // Both IDs start as AccountID.Empty and are always overwritten by one of the two
            // branches below.
            var opponentAccountID = AccountID.Empty;
            var currentPlayerAccountID = AccountID.Empty;
            
            // Any grandparent that is not the attacking card is treated as the defender.
            if (Parent.Parent == combatInfo.GetAttackingCardEntity(match))
            {
                currentPlayerAccountID = combatInfo.Attacker;
                opponentAccountID = combatInfo.Defender;
            }
            else
            {
                currentPlayerAccountID = combatInfo.Defender;
                opponentAccountID = combatInfo.Attacker;
            }
            
            // A player entity with no House attribute gives FamilyHouses.None, which is then
            // passed to GetIronThroneIndex.
            var opponentHouse = Match.GetPlayerEntity(opponentAccountID).GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            var opponentThroneIndex = playmat.GetIronThroneIndex(opponentHouse);

            var currentHouse = Match.GetPlayerEntity(currentPlayerAccountID).GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            var currentPlayerThroneIndex = playmat.GetIronThroneIndex(currentHouse);

            // The comparison is strict. Example: opponent index 1 and own index 3 gives 1 < 3, so
            // the boost applies. Equal indices give no boost.
            if (opponentThroneIndex < currentPlayerThroneIndex)
            {
                yield return ActionDecorators.Until(ActionDecorators.Targeting(new IncreaseIntAttr(IronAttributes.Strength, 1, Match), Parent.Parent), new Event("CombatDone"));
            }
            
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
