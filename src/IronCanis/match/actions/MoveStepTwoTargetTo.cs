/*
 * Moves each entity listed in the first target response of a selection to a fixed destination,
 * then can optionally end a player's selection state.
 */
using Canis;
using Canis.actions;
using Networking.selection.targetresponse;
using System.Collections.Generic;
using System.Linq;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
    public class MoveStepTwoTargetTo : global::Canis.actions.Action
    {
        private Canis.entities.Entity destination;
        private bool turnOffSelections;
        private IronPlayer player;

        public MoveStepTwoTargetTo(global::Canis.Match match, Canis.entities.Entity dest, bool turnOffSelection = false, IronPlayer player = null) 
            : base(match) 
        { 
            destination = dest;
            turnOffSelections = turnOffSelection;
            this.player = player;
        }

        public override IEnumerable<global::Canis.actions.Action> execute()
        {
            var targ = context.GetTarget<Networking.selection.messages.outgoing.EntityIDTargetResponses>();
            // With no entity ID the list is not read and nothing moves.
            if(targ.entityID != null)
            {
                // The first target response is cast directly, so it must be an entity list; any ID
                // missing from the match is skipped.
                EntityListTargetResponse entityListResponse = (EntityListTargetResponse)targ.targetResponses.First();
                foreach(var id in entityListResponse.EntityList)
                {
                    if(Match.Entities.TryGetValue(id, out Canis.entities.Entity mover))
                    {
                        yield return new Canis.actions.Move(destination, Match).Targeting(mover);
                    }
                }
            }
            // Selection ends only when it was requested and a player was given, and it ends even
            // when nothing moved.
            if(turnOffSelections && player != null)
            {
                yield return global::IronCanis.match.actions.SelectionUpdater.SelectionFinished(player, Match);
            }
        }
    }
}
