using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using System.Collections.Generic;
using System.Linq;
using Networking;
using Networking.selection.targetresponse;
using Networking.selection.messages.outgoing;

namespace IronCanis.match.actions
{
    /// <summary>
    /// Rewrites a track's spots from a tie-break selection. The chosen entity order becomes spots
    /// 0, 1, 2 and so on.
    /// </summary>
    public class UpdateTiesBasedOnPlayer : Action
    {
        private AttributeDefinition<int?> trackAttr;

        public UpdateTiesBasedOnPlayer(AttributeDefinition<int?> trackAttr, Canis.Match m) : base(m) {
            this.trackAttr = trackAttr;
        }
        
        // This action assumes that the selection action overrode the smallest selection to 0.. n
        // as such the sorted order will be consistent in how things are re-sorted at the end.

        // This code is basically duplicated from selection responder's update other player based on the selection

        // Due to how ties are sorted in the gameLogMessages we may still need to generate them even if the
        // order doesn't change. That way the messages are re-ordered properly.

        public override IEnumerable<Action> execute()
        {
	        var entityIdResponse = context.GetTarget<EntityIDTargetResponses>();
            // A null entityID means there is no response, and the track is left untouched.
            if (entityIdResponse.entityID != null)
            {
                // Only the first target response is read, and it must be an
                // EntityListTargetResponse.
                var entityList = (EntityListTargetResponse)entityIdResponse.targetResponses.First();
                var im = ((IronMatch)Match);
                // Any attribute other than KingsCourtSpot or IronThroneSpot is logged as the
                // Fiefdom track.
                var track = trackAttr == IronAttributes.KingsCourtSpot ? Tracks.KingsCourt : trackAttr == IronAttributes.IronThroneSpot ? Tracks.IronThrone : Tracks.Fiefdom;

                // Log messages are produced from the same list order before any spot changes, so
                // they are emitted even when the order is unchanged.
                var gameLogMessages = im.gameLogManager.GeneralTieBreaking(entityList.EntityList.ToList(), track, FamilyHouses.None);
                
                // Generate the game log messages
                foreach (var logAction in gameLogMessages)
                {
                    yield return logAction;
                }

                // The entity list should be of all the players + the throne tokens.
                // The list is already sorted due to SelectionAction's validation.
                int count = 0;
                foreach (var eid in entityList.EntityList)
                {
                    Entity entity;
                    // Unknown IDs are skipped without using up a number, so spots stay contiguous.
                    // For example, [A, unknown, B] gives A=0 and B=1.
                    if (Match.Entities.TryGetValue(eid, out entity))
                    {
                        yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(trackAttr, count, Match), entity);
                        count++;
                    }
                }
            }
        }
    }
}
