/*
 * Resolves an accepted ship swap at a port. It counts an achievement step for the player and
 * discards every piece in the port. It then moves one ship from the player's pool into the port
 * for each entity the player picked.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.attributes;
using Canis.context;
using Canis.actions;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.achievements;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using Canis.utils.localization;

namespace gamelib.IronCanis.match.actions
{
    public class ShipReplaceAtPort : Action
    {
        private IronMapNode imn;
        private IronPlayer player;
        public ShipReplaceAtPort(IronMapNode imn, IronPlayer player, Match m) : base(m)
        {
            this.imn = imn;
            this.player = player;
        }

        public override IEnumerable<Action> execute()
        {
            var match = (IronMatch) Match;
            player.achievements.incrementCount(IronAchievements.THE_KRAKENS_GRASP);
            // discard the ships in the port
            var ships = imn.Port.Children.ToList();
            foreach (var ship in ships)
            {
	            yield return new DiscardPiece(Match)
		            .Targeting(ship);
            }
            // If entityID is null, no ships are placed.
            var eList = context.GetTarget<EntityIDTargetResponses>();
            if (eList.entityID != null)
            {
                var responses = (EntityListTargetResponse)eList.targetResponses.First();
                foreach (var eId in responses.EntityList)
                {
                    // Each picked entity only sets how many ships move. The ship moved is always
                    // the first one in the pool at that moment.
                    yield return new Move(imn.Port, match, -1)
                        .Targeting(player.ShipPool.Children.First());
                }
            }
        }
    }
}
