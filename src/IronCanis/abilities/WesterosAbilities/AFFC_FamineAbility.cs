/*
 * Lowers every player's supply by one, never below zero, then in Iron Throne order gives each
 * player whose GetSupplyViolations returns any entry a SupplyAndReconcile selection. It has no
 * cost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.utils.ids;
using IronCanis.networking.messages.effect;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.messages.effect;
using Canis.events;
using Canis.json.events;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities
{
    public class AFFC_FamineAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFC_FamineAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFC_FamineAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) { }
        public AFFC_FamineAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent) { }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            
            var ironMatch = (IronMatch)Match;
            ///Reduce or remove supply totals
            foreach(var p in ironMatch.TurnOrderedPlayers)
            {
                // Clamped at 0: supply 3 becomes 2, supply 0 stays 0.
                var supply = Math.Max(p.GetAttributeValue<int>(IronAttributes.Supply) - 1, 0);
                // The new value is set absolutely through ChangeAttribute, not by a relative
                // decrement, from the value read at this point.
                yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.Supply, supply, Match), p);
            }           

            foreach (var p2 in ironMatch.IronThroneOrder())//IronThroneOrder
            {
                // Inside an iterator this check runs only when enumeration reaches it, after the
                // supply actions above have been yielded; players without violations get no
                // action.
                if(p2.GetSupplyViolations().Any())
                    yield return new SelectionAction(p2, new SupplyAndReconcile(Match, p2), "IronCanis.match.actions.OpponentSupplyAndReconcile", Match);               
            }
        }

        public override CostAction Cost(Canis.Match match, Context context)
        {
            // Returns a NoCostAction, so no cost is attached.
            return new NoCostAction(match);
        }
    }
}
