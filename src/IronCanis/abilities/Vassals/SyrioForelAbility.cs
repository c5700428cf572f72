/*
 * Zeroes the Strength of opposing non-Vassal Footmen, but only while this ability's card is the
 * defender in the current combat. It reads the playmat's combat info, sends an effect message
 * naming the card, then gathers every Footman in the attacking support regions, the defending
 * support regions and the combat zone. It sets the Strength of each such Footman whose owner is
 * not a Vassal to 0 until a "CombatDone" event.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.events;
using Canis.json.events;
using Canis.messages;
using Canis.messages.effect;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using Canis.entities.ai;

namespace IronCanis.abilities.Vassals
{
	public class SyrioForelAbility: IronAbilityDefinition
	{
		/// <summary>
		/// Static, so all instances share one ID, which GetAbilityID returns.
		/// </summary>
		public static AbilityID AbilityID = new();
		public static string AbilityName = nameof(SyrioForelAbility);
		public override AbilityID GetAbilityID()
		{
			return AbilityID;
		}

		public SyrioForelAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		}

		public SyrioForelAbility(SerializedEntity se,Canis.Match m, Entity parent) : base(se, m, parent)
		{
		}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			// The grandparent entity is taken as the card and compared with the combat's defending
			// card.
			var card = Parent.Parent;
			//Ok, this is gonna be like Varys's ability, but gotta only do it when we're defending.
			var playmat = (IronPlaymat)Match.Playmat;
			var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			// When the card is not defending, the iterator ends before yielding, so neither the
			// message nor any Strength change happens.
			if (card != combatInfo.GetDefendingCardEntity(match))
			{
				//we're not the defending card, so exit 
				yield break;
			}
			var newMessage = new GenericCombatCardEffect
			{
				entityID = Parent.Parent.EntityID,
				
			};
			// The effect announcement is yielded before any Strength change.
			yield return ActionDecorators.Send(new EffectPlayed
			{
				EffectMessage = newMessage
			}, Match, true, false);
			//Finally, we set all Footmen whose owners aren't Vassals to 0
			var attackRegions = combatInfo.AttackingSupport.Select(a => Match.Entities[a.location]);
			var defendRegions = combatInfo.DefendingSupport.Select(a => Match.Entities[a.location]);
			var combatRegion = combatInfo.GetCombatZoneEntity(match);
			//Each Region:
			var allRegions = attackRegions.Concat(defendRegions).Append(combatRegion);
			// Footmen from both sides qualify. An owner whose IsVassal value is null fails the
			// comparison with false, so its Footmen are skipped like a Vassal's.
			var toAffect = allRegions.SelectMany(region => region.Children.Where(child =>
				child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) ==
				IronTypes.Footman && child.OwningPlayer.GetAttribute<bool?>(IronAttributes.IsVassal).Value == false).ToList());
			foreach (var entity in toAffect)
			{
				// Each change reverts when the "CombatDone" event fires.
				yield return new SetIntAttr(IronAttributes.Strength, 0, Match).Targeting(entity).Until(new Event("CombatDone"));
			}
		}

		public override AIChoice Evaluate(AIChoiceContext context)
		{
			return base.Evaluate(context);
		}
	}
}
