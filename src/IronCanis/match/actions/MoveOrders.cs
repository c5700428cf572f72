/*
 * Places an order token from a player's two-entity selection. The response names one entity by ID
 * and another as the first entry of its first target response, which must be an entity list.
 * Whichever of the two is the order is moved onto the other. The order is made visible to the
 * selecting player's account, or given an empty account list when the order itself was the ID
 * selection. If any part of the selection is missing, the action ends without yielding;
 * SelectionMade records only whether an ID was sent.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.events;
using Canis.utils.ids;
using Networking.selection.targetresponse;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.match.actions
{
    public class MoveOrders : global::Canis.actions.Action
    {
        public MoveOrders(global::Canis.Match match) : base(match) { }

        public bool SelectionMade { get; private set; }

        public override IEnumerable<global::Canis.actions.Action> execute()
        {
            // check if we made a selection
            var targ = context.GetTarget<Networking.selection.messages.outgoing.EntityIDTargetResponses>();
            // Set before any other check, so a caller can tell "nothing selected" apart from a
            // selection that failed later.
            SelectionMade = targ.entityID != null;
            if (!SelectionMade)
            {
                yield break;
            }

            // check if the entity we selected to retreive exists
            if (!Match.Entities.TryGetValue(targ.entityID, out Canis.entities.Entity selected))
            {
                yield break;
            }

            // check if we also selected another entity and it exists
            if((targ.targetResponses.FirstOrDefault() as EntityListTargetResponse) 
                is not EntityListTargetResponse entityListResponse 
                || !entityListResponse.EntityList.Any() 
                || !Match.Entities.TryGetValue(entityListResponse.EntityList.First(), out Canis.entities.Entity orderToMove) )
            {
                yield break;
            }

            (Canis.entities.Entity destination, Canis.entities.Entity order, List<AccountID> accountIDs)
                = selected.IronType() == IronTypes.Order ? (orderToMove, selected, new List<AccountID>()) 
                : (selected, orderToMove, new List<AccountID>() { context.Source.OwningPlayer.AccountID});

            // The tutorial event fires only for a human player's order in a tutorial match;
            // otherwise a no-op keeps the chain's three steps.
            Action tutorialCheck = !order.OwningPlayer.IsAI && Match.IsTutorial 
                ? new Event("PostOrderPlaced").Fire(Match)
                : new NoopAction(Match);

            // The move, the visibility change and the tutorial step run as one chain on the order,
            // in that order.
            yield return new ChainedAction(Match, new global::Canis.actions.Action[] {
                    new Canis.actions.Move(destination, Match),
                    new ChangeAttribute<List<AccountID>>(IronAttributes.VisibleToAccounts, accountIDs, Match),
                    tutorialCheck })
                .Targeting(order);
        }
    }
}
