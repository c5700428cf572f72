/*
 * Lets a player who did not win the combat muster one knight from their KnightPool into either
 * their home area or the combat's retreat area. A region qualifies only if the player controls it,
 * it is Land, and OneSupplyValidity accepts adding 1 alongside the armies there. When at least one
 * region qualifies and a knight is available, the player gets a Muster or Pass choice. Picking
 * Muster then asks for a destination among the qualifying regions.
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
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.ai;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;

namespace IronCanis.abilities.Vassals
{
	public class JonConningtonAbility : IronAbilityDefinition
	{

		//- Constants
		
		public static AbilityID AbilityID = new AbilityID();

		public static string AbilityName = "JonConningtonAbility";


		//- Properties

		/// <inherit />
		public override AbilityID GetAbilityID() 
		{
			return AbilityID;
		}
		
		//- Lifecycle

		/// <summary>
		/// Default JonConningtonAbility.
		/// </summary>
		public JonConningtonAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		
		}
		
		public JonConningtonAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		
		}
		
		//- Interface

		/// <inherit />
		public override IEnumerable<Action> GetInternalActions(Match match, Context context) 
		{
			var card = Parent.Parent;
			var playmat = (IronPlaymat)Match.Playmat;
			var combat = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			var owningPlayer = (IronPlayer)card.Parent.OwningPlayer;

			var controlledNodes = owningPlayer.GetControlledNodes();
			// The single & operators evaluate all three tests for every region, so
			// OneSupplyValidity runs even for regions the player does not control.
			var nodesWhereMusterIsPossible = new List<Entity> { owningPlayer.GetHomeArea(), combat.GetRetreatArea(Match) }
											.Where(region => controlledNodes.Contains(region)
															& region.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Land
															& owningPlayer.OneSupplyValidity(region, owningPlayer.GetOtherArmySizes(region).ToList(), 1));

			// Nothing to do here if you dont have a valid place to muster new knights or have no knights in pieces
			if(!nodesWhereMusterIsPossible.Any() || !owningPlayer.KnightPool.Children.Any() || combat.Winner == owningPlayer.AccountID)
				yield break;

			// Reached only when a region qualifies, the KnightPool is not empty and the player is
			// not the winner; the picker offers just the qualifying regions.
			var mustetTargetPicker = new SelectedFrom(nodesWhereMusterIsPossible, Match)
				.WithPrompt("IronCanis.match.actions.JonConningtonAbility.Location").WithContext(owningPlayer);

			// The knight moved is whichever one is first in KnightPool at the moment this action
			// is built.
			var action = Targeting<int>(new IronCustomChoiceActions(Match, Targeting(new MoveUnitAfterPickingDest(owningPlayer.KnightPool.Children[0], Match), mustetTargetPicker),
																			 new NoopAction(Match)),
											new SelectedCustomChoice(Match, new LocalizableText("JonConningtonAbility.Muster"), new LocalizableText("JonConningtonAbility.Pass"))
											  .WithPrompt("IronCanis.match.actions.JonConningtonAbility").WithKind("CustomChoicePick")
				).WithContext(owningPlayer);

			yield return new SelectionAction(owningPlayer, action, "IronCanis.match.actions.OpponentJonConningtonAbility", Match);
		} // GetInternalActions()
		
		
		/// <inherit />
		public override AIChoice Evaluate(AIChoiceContext context) 
		{
			return base.Evaluate(context);
		}
	}
}
