/*
 * Lowers Supply by one for each player recorded on the playmat as a simultaneous wildling loser,
 * never below 0. It then yields SimultaneousSupplyAndReconcile with false, once for the whole
 * group. The reconcile step is yielded even when no loser is recorded. No cost is charged.
 */
#pragma warning disable IDE1006
#pragma warning disable IDE0051
#pragma warning disable IDE0052
using System.Collections.Generic;
using System.Linq;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;

using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.messages;
using System;
using Canis.utils.ids;
using Action = Canis.actions.Action;


namespace IronCanis.abilities.WesterosAbilities
{
    public class RattleshirtsRaidersAbility2 : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "RattleshirtsRaidersAbility2";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public RattleshirtsRaidersAbility2(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public RattleshirtsRaidersAbility2(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
			// A lazy projection that the loop enumerates once. A missing attribute gives an empty
			// list, so the loop does nothing.
			var simultaneousLosers = (Match.Playmat).GetAttributeValue(IronAttributes.SimultaneousWildlingLosers, new List<AccountID>()).Select(
				a => Match.GetPlayerEntity(a) as IronPlayer);

			foreach (var player in simultaneousLosers)
			{
				// For example, 3 becomes 2, and 0 stays 0.
				int newSupply = Math.Max(player.GetAttributeValue(IronAttributes.Supply, 0) - 1, 0);
				yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.Supply, newSupply, Match), player);
			}

			// Yielded after every Supply change, so it follows all of them.
			yield return new SimultaneousSupplyAndReconcile(Match, false);
        }

        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
