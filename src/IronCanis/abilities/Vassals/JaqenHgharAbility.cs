/*
 * Replaces the opposing side's chosen combat card with a card drawn at random from that side's
 * hand, then writes the updated CombatInfo back to the playmat. Which side is affected depends on
 * whether this card is the attacking card: if so, the defender's DefendingCard changes; otherwise
 * the attacker's AttackingCard does.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.ai;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Google.Protobuf.WellKnownTypes;
using UnityEngine;

namespace IronCanis.abilities.Vassals
{
	public class JaqenHgharAbility : IronAbilityDefinition
	{

		//- Constants
		
		public static AbilityID AbilityID = new AbilityID();

		public static string AbilityName = "JaqenHgharAbility";


		//- Properties

		/// <inherit />
		public override AbilityID GetAbilityID() 
		{
			return AbilityID;
		}
		
		//- Lifecycle

		/// <summary>
		/// Default JaqenHgharAbility.
		/// </summary>
		public JaqenHgharAbility(Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		
		}
		
		public JaqenHgharAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		
		}
		
		//- Interface

		/// <inherit />
		public override IEnumerable<Action> GetInternalActions(Match match, Context context) 
		{
			var card = Parent.Parent;
			var playmat = (IronPlaymat)Match.Playmat;
			var combat = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			var opponent = (IronPlayer)Match.GetPlayerEntity(combat.Attacker);
		
			if(card == combat.GetAttackingCardEntity(match)) 
			{
				opponent = (IronPlayer)Match.GetPlayerEntity(combat.Defender);
				// Next(count) yields an index from 0 to count - 1, so with 4 cards in hand any of
				// the four can be picked; the draw uses the match's SelectionRandom source.
				int Index = Match.SelectionRandom.Next(opponent.Hand.Children.Count);
		    	combat.DefendingCard = opponent.Hand.Children[Index].EntityID;
			}
			else 
			{
				int Index = Match.SelectionRandom.Next(opponent.Hand.Children.Count);
				combat.AttackingCard = opponent.Hand.Children[Index].EntityID;
			}
			
			// The combat object is changed above before this action is built, and ChangeAttribute
			// is given that same object for the playmat's CombatInfo attribute.
			yield return Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combat, Match), playmat);
		} // GetInternalActions()
		
		
		/// <inherit />
		public override AIChoice Evaluate(AIChoiceContext context) 
		{
			return base.Evaluate(context);
		}
	}
}
