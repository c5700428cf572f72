/*
 * Map node entity that measures movement distance to another node and reports which house controls
 * it. The distance search expands outward from this node in rounds over land nodes and over sea
 * nodes holding a friendly war piece, with land reachable from such seas counted in the same
 * round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.match.entities;

namespace IronCanis.match.entities {
    public class IronMapNode : Entity {
        public Entity Port;

        public IronMapNode(Match m, string name) : base(m, name) {}
        public IronMapNode(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

        /// <summary>
        /// Returns the round in which the target first appears: 0 for this node itself and 1 to 4
        /// if found, or 5 when it is not reached within four rounds.
        /// </summary>
        public int ShortestDistanceToTarget(IronMapNode target, FamilyHouses house) {
            bool isWithinRange = true;

            int distanceRange = 0;
            var searchedNodes = new List<EntityID> { EntityID };
            IronPlaymat IP = (IronPlaymat)Match.Playmat;
            if (target == this) {
                return 0;
            }
            while (isWithinRange) {
                distanceRange += 1;
                // Caps the search: on the fifth increment the loop exits with distanceRange 5
                // before any expansion, so unreachable targets also return 5.
                if (distanceRange >= 5) {
                    break;
                }
                
                var neighbors = new List<Entity>();

                // Every node searched so far is expanded again each round, not only the newest
                // ring; the Contains filter drops neighbors already searched.
                foreach (EntityID nodeID in searchedNodes) {
                    var newNeighborNodes = Match.Entities[nodeID].NeighborEntityIDs()
                        .Where(id => !searchedNodes.Contains(id))
                        .Select(a => Match.Entities[a])
                        .ToList();

                    var newNeighborLandNodes = newNeighborNodes.Where(node => node.IronType() == IronTypes.Land).ToList();

                    // A sea node is only passable when the house has a friendly war piece there.
                    var newNeighborSeaNodes = newNeighborNodes.Where(node => node.IronType() == IronTypes.Sea && IP.FriendlyWarPieceExists(house, node)).ToList();

                    neighbors.AddRange(newNeighborLandNodes.Concat(newNeighborSeaNodes).ToList());

                    foreach (var neighbor in newNeighborSeaNodes) {
                        // Land regions reached via owned water count at the same distance as the
                        // sea node itself.
                        var newValidRegions = IP.GetLandRegionsOffOfOwnedWater(house, new List<Entity>(), neighbor);
                        neighbors.AddRange(newValidRegions);
                    }
                }

                foreach(var node in neighbors) {
                    if (node == target) {
                        isWithinRange = false;
                        break;
                    }
                }

                // Neighbors found in this round become searched, so they are skipped as neighbors
                // in later rounds.
                searchedNodes.AddRange(neighbors.Select(a => a.EntityID));
            }

            return distanceRange;
        }

        /// <summary>
        /// The first child unit (footman, knight, siege engine or ship) in Children order decides
        /// the house; with no units the node falls back to its home area.
        /// </summary>
        public FamilyHouses GetRulingHouse() {
            foreach (Entity child in Children) {
                var type = child.IronType();
                if (type == IronTypes.Footman || type == IronTypes.Knight || type == IronTypes.SiegeEngine || type == IronTypes.Ship) {
                    return child.House();
                }
            }
            return this.HomeArea();
        }
    }
}
