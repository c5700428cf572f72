/*
 * Lets a player pick exactly one card from a pile, leaving out excluded cards. The candidates'
 * serialized attributes are revealed, and the pick goes to DiscardChosenCard. The whole picker
 * runs inside a SelectionAction, and opponents see the prompt key with ".Opponent" appended.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.match.actions
{
	public class ChooseCardToDiscard : Action
	{
		private IronPlayer player;
		private Canis.entities.Entity pile;
		private string prompt;
		private List<EntityID> excludedCards;
		private bool forced;
		private string kind;
		private Canis.entities.Entity source;

		public ChooseCardToDiscard(IronPlayer player, Canis.entities.Entity pile, string prompt, Match m,
			List<EntityID> excludedCards = null, Canis.entities.Entity source = null, bool forced = true, string kind="") : base(m)
		{
			this.player = player;
			this.pile = pile;
			this.prompt = prompt;
			this.forced = forced;
			this.kind = kind;
			// A null exclusion list becomes an empty one, so the filter below can always call
			// Contains.
			if(excludedCards != null)
			{
				this.excludedCards = excludedCards;
			}
			else
			{
				this.excludedCards = new List<EntityID>();
			}
			this.source = source;
		}
		
		public override IEnumerable<Action> execute()
		{
			// The filter is lazy and is enumerated twice below, once for ValidTargets and once for
			// RevealEntities, both against the pile as it stands when the dictionary is built.
			var validChoices = pile.Children.Where(child => !excludedCards.Contains(child.EntityID));
			// There is one entry, keyed by the choosing player, whose single target information
			// requires exactly one card.
			var choices = new Dictionary<EntityID, TargetInformation[]>() 
			{
                {
					player.EntityID, 
					new TargetInformation[]
					{
						new RevealEntityListTargetInformation()
						{
							ValidTargets = validChoices.Select(a =>a.EntityID).ToArray(),
							RevealEntities = validChoices.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
							NumberToSelect = 1,
							MinimumToSelect = 1,
							TargetPrompt = new LocalizableTextVariables(prompt),
                            Forced = forced,
                            OverrideKind = kind
						}
					}
                }
            };
			
            // forced goes both into the target information and into the picker's constructor.
            var t = (TargetPicker<EntityIDTargetResponses>) new SelectTargetsFrom(choices, Match, false, forced, true).WithPrompt(prompt).WithContext(player);
            var discardOrder = ActionDecorators.Targeting(new DiscardChosenCard(Match, source), t);

			// Opponents get a derived prompt key; for example, a prompt "X.Discard" shows them
			// "X.Discard.Opponent".
			yield return new SelectionAction(player, discardOrder, prompt + ".Opponent", Match);
		}
	}
}
