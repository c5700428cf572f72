/*
 * Resolves one consolidate order token. The power gained is one plus the Power of the area under
 * the token, and the code decides whether any power is gained at all. Ports are checked for enemy
 * war pieces in their linked sea, and sea areas never gain power. In both outcomes the token is
 * moved back to the owner's order pool. The move is placed after the gain sequence, or inside the
 * waived sequence when no power is gained.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
    public class ConsolidateOrder : Action
    {
        private Entity orderToken;

        public ConsolidateOrder(Entity order, Match match) : base(match)
        {
            orderToken = order;
        }

        public override IEnumerable<Action> execute()
        {
            var player = (IronPlayer)orderToken.OwningPlayer;
            var match = (IronMatch)Match;
            var playmat = match.IronPlaymat;
            // The bonus adds to a base of one, so an area with Power 2 yields 3 tokens.
            var amt = 1 + orderToken.Parent.Power();

            bool willGainPower = true;

            // The sea direction is stored on the area holding the port, not on the port itself. It
            // is resolved through an archetype to a node index, and then to the sea node.
            if (orderToken.Parent.IronType() == IronTypes.Port)
            {
                var house = orderToken.House();
                var portDirection = orderToken.Parent.Parent
                    .GetAttribute(IronAttributes.PortSeaDirection).Value;
                var sea = match.Archetypes.Get(portDirection)
                    .GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
                var seaNode = playmat.GetMapNodeWithIndex(sea);
                
                if (seaNode != null && playmat.EnemyWarPieceExists(house, seaNode))
                {
                    // Can't gain power while on a Port that can be raided.
                    willGainPower = false;
                }
            }
            
            // A sea area gives no power even when no enemy is present.
            if (orderToken.Parent.IronType() == IronTypes.Sea) {
                willGainPower = false;
            }

            // This move is built once and shared by both branches, so the order token leaves the
            // map whether or not power is gained.
            var moveAction = new Move(player.OrderPool, Match).Targeting(orderToken);

            if (willGainPower)
            {
                var sh = new SequenceHelper("ConsolidatePowerSequence", Match);
                sh.Has(IronAttributes.EntityIDAttribute, orderToken.Parent.EntityID);
                yield return sh.Start();
                yield return new GainPowerToken(Match, amt).Targeting(player);
                yield return sh.Stop();
                yield return moveAction;
            }
            else
            {
                // The waived path first pauses for animations and then returns the token inside an
                // "OrderWaived" sequence, with no power given.
                yield return AddTimeForAnimations.FromSeconds(2, Match);
                var sh = new SequenceHelper("OrderWaived", Match);
                yield return sh.Start();
                yield return moveAction;
                yield return sh.Stop();
            }
        }
    }
}
