/*
 * Offers the player on the other side of the combat a choice: pay two power tokens to drop this
 * card's Strength to 0 until the CombatDone event, or pass. The opponent is the attacker unless
 * this card is the attacking card, in which case it is the defender. Nothing is offered when that
 * opponent is a vassal or holds fewer than two tokens in their PowerPool.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages;
using Canis.utils;
using Canis.utils.ids;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.ai;
using IronCanis.match.entities;

namespace IronCanis.abilities.Vassals
{
	public class BronnAbility : IronAbilityDefinition
	{

		//- Constants

		public static AbilityID AbilityID = new AbilityID();

		public static string AbilityName = "BronnAbility";



		//- Properties

		/// <inherit />
		public override AbilityID GetAbilityID() 
		{
			return AbilityID;
		}
		
		//- Lifecycle

		/// <summary>
		/// Default BronnAbility.
		/// </summary>
		public BronnAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		
		}
		
		public BronnAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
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
			
			// Switching to the defender here makes the ability always address whoever fought
			// against this card.
			if(card == combat.GetAttackingCardEntity(match))
				opponent = (IronPlayer)Match.GetPlayerEntity(combat.Defender);
			
			// E.g. an opponent with 3 tokens is offered the choice, while one with 1 token, or a
			// vassal, is offered nothing.
			if(!opponent.GetAttributeValue(IronAttributes.IsVassal, false) && opponent.PowerPool.Children.Count >= 2)
			{
				// The actions are listed in the same order as the labels, LowerStrength then Pass;
				// the chain removes 2 of the opponent's tokens, then sets this card's Strength to
				// 0 until CombatDone.
				var action = Targeting<int>(new IronCustomChoiceActions(Match, new ChainedAction(Match, Targeting(new RemovePowerToken(Match, 2), opponent),
																						 Until(Targeting(new SetIntAttr(IronAttributes.Strength, 0, Match), card), new Event("CombatDone"))),
																						 new NoopAction(Match)), 
													new SelectedCustomChoice(Match, new LocalizableText("BronnAbility.LowerStrength"), new LocalizableText("BronnAbility.Pass"))
														.WithPrompt("IronCanis.match.actions.BronnAbility").WithKind("CustomChoicePick")
							).WithContext(opponent);
				
				
				yield return new SelectionAction(opponent, action, "IronCanis.match.actions.OpponentBronnAbility", Match);
			}
		} // GetInternalActions()
		
		
		/// <inherit />
		public override AIChoice Evaluate(AIChoiceContext context) 
		{
			return base.Evaluate(context);
		}
	}
}
