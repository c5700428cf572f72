/*
 * Answers two kinds of selection request with a random choice and hands every other kind to the
 * base class. A move request picks a random group with somewhere to go, or none. The whole group
 * moves to one random valid destination. A reorder request shuffles the entities inside each tied
 * group but keeps the groups themselves in order. Each answer is written straight to the match.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.entities.ai;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;

namespace IronCanis.match.entities
{
    public partial class IronPlayer
    {
        /// <summary>Also answers the game's own request kinds: a random move (or none), and each tie broken at random.</summary>
        public override void DefaultRandomChoice(SelectionMessage selection, AIChoiceContext context)
        {
            System.Random random = context.match.Random;
            switch (selection)
            {
                case MoveSelectionRequired msr:
                    // Keeps only the entries whose targets are an entity list with at least one
                    // valid target, so every kept entry can actually move.
                    var moves = msr.TargetMap.Where(key => key.targetInfo is EntityListTargetInformation info && info.ValidTargets.Any()).ToList();
                    // Next(n + 1) returns 0..n, and the extra value n means no move. With 3
                    // movable groups, each of the 4 outcomes is equally likely. With none, pick is
                    // 0 and the choice stays null.
                    int pick = random.Next(moves.Count + 1);
                    MoveChoice choice = null;
                    if (pick < moves.Count)
                    {
                        EntityListTargetInformation info = (EntityListTargetInformation)moves[pick].targetInfo;
                        // All entities of the chosen entry go together to one destination, drawn
                        // uniformly from that entry's valid targets.
                        choice = new MoveChoice { unitsToMove = moves[pick].entityIds.ToList(), destination = info.ValidTargets[random.Next(info.ValidTargets.Length)] };
                    }
                    context.match.Write(new MoveSelection(msr.GameID, choice, msr.Counter));
                    return;
                case ReorderTargetsRequired rtr:
                    // Each tied group is sorted by fresh random keys and the groups are then
                    // flattened in their given order. For example, [[a, b], [c]] becomes [a, b, c]
                    // or [b, a, c], and c always stays last.
                    var order = rtr.targetList.SelectMany(tied => tied.OrderBy(_ => random.Next())).ToList();
                    // The shuffled order is sent as one entity-list response, addressed with the
                    // playmat's entity id.
                    context.match.Write(new SelectionWithTargets(rtr, Match.Playmat.EntityID, new List<TargetResponse> { new EntityListTargetResponse(order) }));
                    return;
            }
            // Request kinds not matched above fall through to the base random choice.
            base.DefaultRandomChoice(selection, context);
        }
    }
}
