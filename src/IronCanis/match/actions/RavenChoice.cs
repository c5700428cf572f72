namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using Canis.entities;
    using data;
    using data.attributes;
    using match.entities;
    using Networking.selection.messages.outgoing;
    using Networking.selection.targetresponse;
    
    /// <summary>
    /// An action to resolve the Raven's Choice chosen by the player.
    /// </summary>
    public class RavenChoice : Action {
        public RavenChoice(Match m) : base(m) { }
        
        public override IEnumerable<Action> execute() {
            IronMatch im = this.Match as IronMatch;
            IronPlayer player = im.GetRavenPlayer();
            
            EntityIDTargetResponses responses = this.context.GetTarget<EntityIDTargetResponses>();

            // A null entityID means no space was picked. Nothing changes and the Raven token is
            // not routed.
            if (responses.entityID != null) {
                IronPlaymat ip = (IronPlaymat)this.Match.Playmat;
                // Mark the Raven token as Routed.
                yield return this.Targeting(new ChangeAttribute<bool?>(IronAttributes.Routed, true, this.Match), ip.RavenToken);
                // The token is already routed at this point, even if the order swap below does not
                // happen.
                Entity chosenSpace;
                if (this.Match.Entities.TryGetValue(responses.entityID, out chosenSpace)) {
                    Entity replacedOrder = ip.GetOrder(chosenSpace);
                    // Only the first target response is read, and it must be an
                    // EntityListTargetResponse or the cast throws.
                    EntityListTargetResponse selections = (EntityListTargetResponse) responses.targetResponses.First();
                    Entity newOrder;
                    // Move the chosen new Order into the selected space.
                    if (selections.EntityList.Any() && this.Match.Entities.TryGetValue(selections.EntityList.First(), out newOrder)) {
                        // The new order takes the replaced order's parent space first. The
                        // replaced order then goes to the Raven player's pool, not to its owner's
                        // pool.
                        yield return this.Targeting(new Move(replacedOrder.Parent, this.Match), newOrder);
                        // Return the replaced Order to the player's Order Pool.
                        yield return this.Targeting(new Move(player.OrderPool, this.Match), replacedOrder);
                    }
                }
            }
        }
    }
}
