/*
 * Resets each player's WildlingCard attribute to EntityID.Empty, going through players in turn
 * order.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.utils.ids;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using JsonFx.Json;

namespace IronCanis.match.actions
{
	public class ClearWildlingCardFromPlayers : Action
	{
		public ClearWildlingCardFromPlayers(Match m) : base(m)
		{
		}
		public override IEnumerable<Action> execute()
		{
			var im = (IronMatch) Match;
			
			foreach (IronPlayer p in im.TurnOrderedPlayers)
			{
				// Players whose card is already empty are skipped, so a change action is yielded
				// only for players that currently hold a card.
				if (p.GetAttributeValue(IronAttributes.WildlingCard, EntityID.Empty) != EntityID.Empty)
				{
					yield return ActionDecorators.Targeting(new ChangeAttribute<EntityID>(IronAttributes.WildlingCard, EntityID.Empty, Match), p);
				}
			}
		}
	}
	
}
