/*
 * Moves the attacker's march order forward into the combat zone after a won attack. Three
 * conditions must all hold: the grandparent is the attacking card, its owner's AccountID equals
 * the combat winner, and the playmat reports a friendly Tyrell war piece in the combat zone. The
 * ability then finds the Order child in the location the attack came from. If that order or its
 * parent location is active, each is deactivated. The order is then moved into the combat zone.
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
using gamelib.IronCanis.entities;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

    public class SerLorasTyrellAbility: IronAbilityDefinition 
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "SerLorasTyrellAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public SerLorasTyrellAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public SerLorasTyrellAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
            
			var playmat = (IronPlaymat) Match.Playmat;
            
            // The CombatInfo stored on the playmat supplies the attacking card, the winner, the
            // combat zone and the origin location.
            var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            
            // The conditions are joined with &&, so the winner and Tyrell checks run only when
            // this card is the attacker. The account IDs are compared as TypedID.
            if (Parent.Parent == combatInfo.GetAttackingCardEntity(match) && (TypedID)Parent.Parent.OwningPlayer.AccountID == (TypedID)combatInfo.Winner && playmat.FriendlyWarPieceExists(FamilyHouses.Tyrell, combatInfo.GetCombatZoneEntity(match)))
            {
                // Takes the first child of the origin location whose IronType is Order.
                var originalMarchOrder = combatInfo.GetAttackingFromLocationEntity(match).Children.Find(child => child.IronType() == IronTypes.Order);

                // IsActive defaults to false, so an order without the attribute is treated as
                // inactive and gets no change.
                if (originalMarchOrder.GetAttributeValue(IronAttributes.IsActive, false))
                {
                    yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), originalMarchOrder);
                }
                
                // The order's parent, the origin location, goes through the same IsActive check
                // and is deactivated separately.
                if (originalMarchOrder.Parent.GetAttributeValue(IronAttributes.IsActive, false))
                {
                    yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), originalMarchOrder.Parent);
                }

                // The move is yielded after both deactivations, so it comes last in the sequence.
                yield return ActionDecorators.Targeting(new Move(combatInfo.GetCombatZoneEntity(match), Match, -1), originalMarchOrder);
            }
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
