/*
 * Withdraws a placed support order. It drops the order's area from both support lists in the
 * playmat's combat info and writes that info back, then returns the order to its owner's order
 * pool.
 */
using System.Collections.Generic;
using Canis;
using Canis.utils.ids;
using Canis.context;
using Canis.actions;
using Canis.entities;
using IronCanis.match.entities;
using System.Linq;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace gamelib.IronCanis.match.actions
{
    public class RemoveSupportOrder : Action
    {
        public RemoveSupportOrder(Match m)
            : base(m)
        {
        }

        public override IEnumerable<Action> execute()
        {
            var order = context.Target;
            // An order without an IronPlayer owner is left untouched and produces no actions.
            if (!(order.OwningPlayer is IronPlayer orderOwner))
                yield break;

            var info = Match.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            // When no combat info is recorded, the order is only moved back to the pool.
            if (info != null)
            {
                var newAttack = info.AttackingSupport.Where(
                    attackSupport => attackSupport.location != order.Parent.EntityID);
                var newDefence = info.DefendingSupport.Where(
                    defendSupport => defendSupport.location != order.Parent.EntityID);
                info.AttackingSupport = newAttack.ToList();
                info.DefendingSupport = newDefence.ToList();
                yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, info, Match)
                .Targeting(Match.Playmat);
            }

            // move the order back to the pool
            yield return new Move(orderOwner.OrderPool, Match, 0).Targeting(order);
        }
    }
}
