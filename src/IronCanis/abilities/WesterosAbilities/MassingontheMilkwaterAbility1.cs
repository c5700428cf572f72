#pragma warning disable IDE1006
#pragma warning disable IDE0051
#pragma warning disable IDE0052
using System.Collections.Generic;
using System.Linq;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using Canis;
using Canis.actions;
using gamelib.IronCanis.match.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.events;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Canis.messages.effect;
using Canis.messages;
using Canis.json.events;
using Canis.utils.ids;
using IronCanis.match.targetpickers;
using Canis.utils.localization;

namespace IronCanis.abilities.WesterosAbilities
{

	public class MassingontheMilkwaterAbility1 : IronAbilityDefinition
	{

		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = "MassingontheMilkwaterAbility1";

		public override AbilityID GetAbilityID()
		{
			return AbilityID;
		}

		public MassingontheMilkwaterAbility1(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		}

		public MassingontheMilkwaterAbility1(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			IronPlayer player = context.Target as IronPlayer;

			if (player.Hand.Children.Count > 1)
			{
				int maxHandStrength = player.Hand.Children.Max(a => a.GetAttributeValue<int>(IronAttributes.Strength));
				List<Entity> cardsInHand = player.Hand.Children.ToList();
				IEnumerable<Entity> filteredList = cardsInHand.Where(card => card.GetAttributeValue<int>(IronAttributes.Strength) == maxHandStrength);
				if (filteredList.Count() == player.Hand.Children.Count)
				{
					string pickerID = "IronCanis.abilities.WesterosAbilities.MassingontheMilkwaterAbility1";

					TargetPicker<EntityIDTargetResponses> tpOpponent = (TargetPicker<EntityIDTargetResponses>)new SelectTargetsFrom(new Dictionary<EntityID, TargetInformation[]>()
					{
						{
								player.EntityID,
								new RevealEntityListTargetInformation[]
								{
									new RevealEntityListTargetInformation
									{
										ValidTargets = filteredList.Select(a => a.EntityID).ToArray(),
										RevealEntities = filteredList.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
										NumberToSelect = 1,
										MinimumToSelect = 1,
										TargetPrompt = new LocalizableTextVariables(pickerID),
										Forced = true,
										OverrideKind = ""
									}
								}}}, Match).WithPrompt(pickerID).WithContext(player);

					yield return new SelectionAction(player, ActionDecorators.Targeting(
						new MassingOntheMilkwaterAbility1Action(this.Match, Parent.Parent), tpOpponent), pickerID+".Opponent", Match);
				}
				else
				{
					SequenceHelper sh = new SequenceHelper("DiscardCardsPerEffect", Match);

					var variables = new TextVariables()
						.WithObject("[card1]", Parent.Parent.GetAttribute(TCAttributes.Name).Value.ToString())
						.WithObject("[player]", player.GetAttribute(TCAttributes.Name).Value.ToString());

					var descriptionVariables = new LocalizableTextVariables("match.prompts.discardedCard", variables);

					sh.Has(IronAttributes.Description, descriptionVariables);
					sh.Has(IronAttributes.ArchID, Parent.Parent.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));
					yield return sh.Start();

					foreach (Entity card in filteredList)
					{
						yield return ActionDecorators.Targeting(new Move(player.Discard, Match),card);
					}
					yield return sh.Stop();
				}
			}
			else if (player.Hand.Children.Count == 1)
			{
				SequenceHelper sh = new SequenceHelper("DiscardCardsPerEffect", Match);

				var variables = new TextVariables()
					.WithObject("[card1]", Parent.Parent.GetAttribute(TCAttributes.Name).Value.ToString())
					.WithObject("[player]", player.GetAttribute(TCAttributes.Name).Value.ToString());

				var descriptionVariables = new LocalizableTextVariables("match.prompts.noCardToDiscard", variables);

				sh.Has(IronAttributes.Description, descriptionVariables);
				sh.Has(IronAttributes.ArchID, Parent.Parent.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));
				yield return sh.Start();
				yield return sh.Stop();
			}

		}

		public override CostAction Cost(Match match, Context context)
		{
			return new NoCostAction(match);
		}
	}
}
