/*
 * Lets the player who won the current combat pick exactly one of their own war pieces in the
 * combat area, and hands that piece to a DiscardChosenPiece action. GetInternalActions reads the
 * CombatInfo attribute from the playmat and finds the combat zone node. It yields a single
 * SelectionAction for the card's owner only when that owner is the recorded winner and has at
 * least one friendly piece there; otherwise it yields nothing.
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
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.ai;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.targetinformation;
using gamelib.IronCanis.entities;

namespace IronCanis.abilities.Vassals
{
	public class BericDondarrionAbility : IronAbilityDefinition
	{

		//- Constants
		
		public static AbilityID AbilityID = new AbilityID();

		/// <summary>
		/// Name passed to the Match-only constructor when IronAbilityFactory builds this ability.
		/// </summary>
		public static string AbilityName = "BericDondarrionAbility";



		//- Properties

		/// <inherit />
		public override AbilityID GetAbilityID() 
		{
			return AbilityID;
		}
		
		//- Lifecycle

		/// <summary>
		/// Default BericDondarrionAbility.
		/// </summary>
		public BericDondarrionAbility(Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		
		}
		
		public BericDondarrionAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		
		}
		
		//- Interface

		/// <inherit />
		public override IEnumerable<Action> GetInternalActions(Match match, Context context) 
		{
			// The ability sits two levels below its card, and the card's parent supplies the
			// owning player used for both the house lookup and the winner check.
			var card = Parent.Parent;
			var playmat = (IronPlaymat)Match.Playmat;
			var combat = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			var cardOwner = (IronCanis.match.entities.IronPlayer)card.Parent.OwningPlayer;
			
			var node = combat.GetCombatZoneEntity(Match);
			// This is a lazy query, evaluated once by Any() below and again by Select when the
			// target list is built.
			IEnumerable<Entity> validUnits = playmat.FriendlyWarPieces(cardOwner.ourHouse, node);
			
			if (card.Parent.OwningPlayer.AccountID == combat.Winner && validUnits.Any())
			{
				var targetOptions = new Dictionary<EntityID, TargetInformation[]>()
				{
					{
						cardOwner.EntityID, new[]
						{
							new EntityListTargetInformation()
							{
								// NumberToSelect and MinimumToSelect are both 1, so the owner must
								// choose exactly one piece, e.g. one of three units in the zone.
								Forced = true,
								ValidTargets = validUnits.Select(a => a.EntityID).ToArray(),
								NumberToSelect = 1,
								MinimumToSelect = 1,
								TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.DestroyUnits.ChooseUnits")
							}
						}
					}
				};
				
				var targetPicker = new SelectTargetsFrom(targetOptions, Match, false, true, true).WithPrompt("").WithContext(cardOwner);
				var action = Targeting<Networking.selection.messages.outgoing.EntityIDTargetResponses>(new DiscardChosenPiece(Match, false, null), targetPicker);
				
				yield return new SelectionAction(cardOwner, action, "IronCanis.match.actions.DestroyUnits.OpponentChooseUnits", Match);
			}
		} // GetInternalActions()
		
		
		/// <inherit />
		public override AIChoice Evaluate(AIChoiceContext context) 
		{
			return base.Evaluate(context);
		}
	}
}
