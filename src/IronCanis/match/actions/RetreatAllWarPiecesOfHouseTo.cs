/*
 * Moves every war piece of one house out of a location to the action's target, and records that
 * target in the combat info. execute collects the friendly pieces and, when there are any,
 * attaches a sea path from their location to the destination to a "GroupMoveUnits" sequence.
 * Inside that sequence each piece is marked routed and then moved. Afterwards
 * CombatInfo.RetreatLocation is set to the destination when combat info exists.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using Canis.entities;
    using Canis.utils.ids;
    using data;
    using data.attributes;
    using gamelib.IronCanis.entities;
    using match.entities;
    using Networking.selection.targetresponse;
    
    /// <summary>
    /// An action used to Move all pieces of a given house at a location to the target destination.
    /// </summary>
    public class RetreatAllWarPiecesOfHouseTo : Action {
        private readonly Entity originalLocation;
        private readonly FamilyHouses house;
        
        public RetreatAllWarPiecesOfHouseTo(Match match, Entity originalLocation, FamilyHouses house) 
                : base(match) {
            this.originalLocation = originalLocation;
            this.house = house;
        }
        
        public override IEnumerable<Action> execute() {
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;

            Entity destination = context.Target;
            // ToList fixes the set of pieces before any of them move, so the moves cannot change
            // what the loop iterates.
            List<Entity> ourPieces = ip.FriendlyWarPieces(this.house, this.originalLocation).ToList();
			SequenceHelper sh = new SequenceHelper("GroupMoveUnits", this.Match);
            if (ourPieces.Any()) {
                // The sea path starts from the first piece's parent only. The path is sent as a
                // list of entity IDs.
                Entity currentLocation = ourPieces.First().Parent;
                var path = ip.GetSeaPath(this.house, currentLocation, destination, new List<Entity>()).Select(a => a.EntityID).ToList();
				sh.Has<List<EntityID>>(IronAttributes.SeaPath, path);
            }

            // Move them animation
			yield return sh.Start();
            foreach (Entity piece in ourPieces) {
                // Each piece is marked Routed before its move is yielded.
                yield return this.Targeting(new ChangeAttribute<bool?>(IronAttributes.Routed, true, this.Match), piece);
                yield return new MoveToDest(piece, destination, this.Match);
            }
			yield return sh.Stop();
            
            // Change the Retreat Location in the combat Info so we know where to set it up later.
            CombatInfo cI = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            // When no combat info is set, the destination is not recorded, but the pieces have
            // already moved.
            if (cI != null) {
                cI.RetreatLocation = destination.EntityID;
                yield return this.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, cI, this.Match), ip);
            }
        }
    }
}
