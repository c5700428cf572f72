using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions
{
    /// <summary>
    /// Resolves the consolidate order the player chose: one that may muster here (a star or a muster order in a castle
    /// area where the player can muster) lets the player choose how; any other is consolidated.
    /// </summary>
    public class ChooseOrderToConsolidate : Action
    {
        public ChooseOrderToConsolidate(Match m) : base(m) { }

        public override IEnumerable<Action> execute()
        {
            var order = context.Target;
            var player = (IronPlayer)order.OwningPlayer;
            var orderTypes = order.OrderTypes();
            // && binds tighter than ||, so this needs either a star with ConsolidatePower or a
            // Muster order. Either one must also have a castle or stronghold at order.Parent that
            // the player can muster at.
            bool canMusterHere = (order.HasStar() && orderTypes.Contains(OrderTypes.ConsolidatePower) || orderTypes.Contains(OrderTypes.Muster))
                && ((IronPlaymat)Match.Playmat).HasCastleOrStronghold(order.Parent) && player.CanMusterAt(order.Parent);

            // Exactly one follow-up action is yielded on either branch.
            if (canMusterHere)
                yield return new ChooseHowToConsolidate(Match).Targeting(order);
            else
                yield return new ConsolidateOrder(order, Match).Targeting(player);
        }
    }
}
