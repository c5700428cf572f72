/*
 * Gives the target player power tokens equal to their BidAmount attribute. No cost is charged.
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
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;


namespace IronCanis.abilities.WesterosAbilities
{
	//skinchanger scout
	public class SkinchangerScoutAbility0 : IronAbilityDefinition
	{
		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = "SkinchangerScoutAbility0";

		public override AbilityID GetAbilityID()
		{
			return AbilityID;
		}

		public SkinchangerScoutAbility0(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		}

		public SkinchangerScoutAbility0(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			IronPlayer p = context.Target as IronPlayer;
			// Unset BidAmount counts as 0.
			int powerToGain = p.GetAttributeValue(IronAttributes.BidAmount, 0);
			// Zero or a negative amount yields no action, so GainPowerToken only ever receives a
			// positive count. For example, a bid of 3 gains 3 tokens.
			if (powerToGain > 0)
			{
				yield return ActionDecorators.Targeting(new GainPowerToken(Match, powerToGain), p);
			}
		}

		public override CostAction Cost(Match match, Context context)
		{
			return new NoCostAction(match);
		}
	}
}
