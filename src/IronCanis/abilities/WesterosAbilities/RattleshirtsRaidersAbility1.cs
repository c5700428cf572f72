/*
 * Lowers the target player's Supply by two, never below 0, through a single attribute change. No
 * cost is charged.
 */
#pragma warning disable IDE1006
#pragma warning disable IDE0051
#pragma warning disable IDE0052
using System.Collections.Generic;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;

using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using System;
using Action = Canis.actions.Action;


namespace IronCanis.abilities.WesterosAbilities
{
	public class RattleshirtsRaidersAbility1 : IronAbilityDefinition
	{
		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = "RattleshirtsRaidersAbility1";

		public override AbilityID GetAbilityID()
		{
			return AbilityID;
		}

		public RattleshirtsRaidersAbility1(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		}

		public RattleshirtsRaidersAbility1(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			IronPlayer playerLosing = context.Target as IronPlayer;

			// Unset Supply counts as 0. For example, 5 becomes 3, 1 becomes 0 rather than -1, and
			// 0 stays 0.
			int newSupply = Math.Max(playerLosing.GetAttributeValue(IronAttributes.Supply, 0) - 2, 0);
			// Writes the clamped absolute value, not a delta.
			yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.Supply, newSupply, Match), playerLosing);
		}

		public override CostAction Cost(Match match, Context context)
		{
			return new NoCostAction(match);
		}
	}
}
