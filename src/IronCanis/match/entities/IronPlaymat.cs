/*
 * Holds one match's board as a tree of child entities: a Map whose children are the map nodes,
 * piles for tokens and decks, and match-wide attributes such as the influence tracks. The
 * constructor creates the piles and fills and shuffles the decks the setup asks for. After that,
 * BuildMap has to run before BuildNeighbors, which turns each node's neighbour archetypes into
 * entity IDs, and before BuildNeutralForceTokens, which places tokens by node index. The piece
 * queries filter a node's direct children by house and by the static type lists. The combat sums
 * build on those queries and add support orders from nodes listed in a node's NeighborEntities.
 * The track methods sort players by their spot attributes, and the movement helpers walk chains of
 * sea zones that hold the given house's war pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using canis.archetypes;
using gamelib.IronCanis.entities;
using IronCanis.archetypes.cardArchs;
using IronCanis.data;
using IronCanis.data.attributes;
using Utils;

namespace IronCanis.match.entities
{
    public class IronPlaymat : Entity
    {
        #region Lists of possible pieces on nodes by category
        /// <summary>
        /// Types FriendlyPieceExists accepts as the house's own presence on a node, so power tokens
        /// and garrisons count along with units; orders do not count.
        /// </summary>
        private static readonly List<IronTypes> friendlyPieces = new()
        {
            IronTypes.SiegeEngine, IronTypes.Footman, IronTypes.Knight,
            IronTypes.Ship, IronTypes.Power, IronTypes.Garrison
        };
        /// <summary>
        /// Types FriendlyWarPieces matches; this decides where orders may be placed and which sea
        /// zones GetSeaPath and GetLandRegionsOffOfOwnedWater may pass through.
        /// </summary>
        private static readonly List<IronTypes> friendlyWarPieces = new()
        {
            IronTypes.SiegeEngine, IronTypes.Footman, IronTypes.Knight,
            IronTypes.Ship
        };
        /// <summary>
        /// Types EnemyPieceExists matches; Garrison is not in this list, so a node holding only
        /// another house's garrison gives false there.
        /// </summary>
        private static readonly List<IronTypes> enemyPieces = new()
        {
            IronTypes.SiegeEngine, IronTypes.Footman, IronTypes.Knight,
            IronTypes.Ship, IronTypes.Power
        };
        /// <summary>
        /// Types EnemyWarPieces matches; Garrison is included, so a lone enemy garrison does make
        /// EnemyWarPieceExists true.
        /// </summary>
        private static readonly List<IronTypes> enemyWarPieces = new()
        {
            IronTypes.SiegeEngine, IronTypes.Footman, IronTypes.Knight,
            IronTypes.Ship, IronTypes.Garrison
        };
        #endregion

        #region Entities
        /// <summary>
        /// The match cast to IronMatch; it is assigned only by the constructor that builds a new
        /// playmat.
        /// </summary>
        private readonly IronMatch localMatch;

        /// <summary>
        /// Parent of every map node; BuildMap creates its children and most queries below iterate
        /// Map.Children.
        /// </summary>
        public readonly Entity Map;

        public readonly Entity WildlingDeck;
        public readonly Entity WildlingDiscard;

        public readonly Entity PowerTokenPool;
        
        public readonly Entity GarrisonDiscard;
        public readonly Entity EmptyHouseCard;

        public readonly Entity RavenToken;
        public readonly Entity SwordToken;
        public readonly Entity IronThroneToken;

        public readonly Entity WesterosPhaseOneDeck;
        public readonly Entity WesterosPhaseOneDiscard;
        public readonly Entity WesterosPhaseTwoDeck;
        public readonly Entity WesterosPhaseTwoDiscard;
        public readonly Entity WesterosPhaseThreeDeck;
        public readonly Entity WesterosPhaseThreeDiscard;

        public readonly Entity TidesOfBattleDeck;
        public readonly Entity TidesOfBattleDiscard;

        public readonly Entity ObjectiveDeck;
        public readonly Entity ObjectiveDisplayArea;

        public readonly Entity CancelEntity;

        /// <summary>
        /// Not readonly because Initialize assigns it, and only in vassal games; otherwise it stays
        /// null.
        /// </summary>
        public Entity VassalDeck;

        /// <summary>
        /// Both properties read the attribute on every access, so callers always see the current
        /// stored value.
        /// </summary>
        public AttributeValue<MarchInfo> MarchInfo => GetAttribute(IronAttributes.MarchInfo);
        public AttributeValue<CombatInfo> CombatInfo => GetAttribute(IronAttributes.CombatInfo);
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the fixed piles first, then the optional ones. Fields for decks that the setup
        /// does not enable stay null, so code must check them before use.
        /// </summary>
        public IronPlaymat(Match m, string name) : base(m, name)
        {
            this.localMatch = (IronMatch)m;
            IronMatchInitData mySetup = (IronMatchInitData)localMatch.matchInitData;

            Map = new Entity(m, "Map").MoveTo(this);
            RavenToken = new Entity(m, "RavenToken").MoveTo(this);
            SwordToken = new Entity(m, "SwordToken").MoveTo(this);
            IronThroneToken = new Entity(m, "IronThroneToken").MoveTo(this);
            WildlingDeck = new Entity(m, "WildlingDeck").MoveTo(this);
            WildlingDiscard = new Entity(m, "WildlingDiscard").MoveTo(this);
            PowerTokenPool = new Entity(m, "PowerTokenPool").MoveTo(this);
            GarrisonDiscard = new Entity(m, "GarrisonDiscard").MoveTo(this);
            CancelEntity = new Entity(m, "CancelEntity").MoveTo(this);

            // Created from an archetype instead of a plain named entity; the null argument and
            // this playmat as parent are passed straight to CreateEntity.
            EmptyHouseCard = localMatch.Archetypes.CreateEntity(EmptyArchetype.archID, localMatch, null, this);

            WesterosPhaseOneDeck = new Entity(m, "WesterosPhaseOneDeck").MoveTo(this);
            WesterosPhaseOneDiscard = new Entity(m, "WesterosPhaseOneDiscard").MoveTo(this);

            // Example: WesterosDecksToUse = 2 creates deck two but not deck three, so both
            // WesterosPhaseThree fields stay null.
            if (mySetup.WesterosDecksToUse > 1)
            {
                WesterosPhaseTwoDeck = new Entity(m, "WesterosPhaseTwoDeck").MoveTo(this);
                WesterosPhaseTwoDiscard = new Entity(m, "WesterosPhaseTwoDiscard").MoveTo(this);
                // The stacking value is passed as PopulateDeck's indexToSkip for the shuffle.
                PopulateDeck(WesterosPhaseTwoDeck, mySetup.WesterosDeckTwo, mySetup.WesterosDeckTwoStacking);
            }

            if (mySetup.WesterosDecksToUse > 2)
            {
                WesterosPhaseThreeDeck = new Entity(m, "WesterosPhaseThreeDeck").MoveTo(this);
                WesterosPhaseThreeDiscard = new Entity(m, "WesterosPhaseThreeDiscard").MoveTo(this);
                PopulateDeck(WesterosPhaseThreeDeck, mySetup.WesterosDeckThree, mySetup.WesterosDeckThreeStacking);
            }

            if (localMatch.IsTidesOfBattle)
            {
                TidesOfBattleDeck = new Entity(m, "TidesOfBattleDeck").MoveTo(this);
                TidesOfBattleDiscard = new Entity(m, "TidesOfBattleDiscard").MoveTo(this);
                // No stacking value is given here, so indexToSkip defaults to 0.
                PopulateDeck(TidesOfBattleDeck, TidesOfBattleCards.tides);
            }

            if (mySetup.FeastForCrows)
            {
                ObjectiveDeck = new Entity(m, "ObjectiveDeck").MoveTo(this);
                ObjectiveDisplayArea = new Entity(m, "ObjectiveDisplayArea").MoveTo(this);
                PopulateDeck(ObjectiveDeck, StandardDecks.AFFCObjectivesDeck);
            }

            // The turn counter and the wildling index both start at 1.
            Has(TCAttributes.OnTurn, 1);
            Has(IronAttributes.WildlingIndex, 1);
            // Only tutorial and campaign matches get this attribute; elsewhere it is absent and
            // reads fall back to their defaults.
            if (localMatch.IsTutorial || localMatch.IsCampaign) Has(IronAttributes.CompletedScenarioTasks, false);
            Has(IronAttributes.WildlingData, IronConstants.WildlingDefaultData);
            Has(IronAttributes.SupplyData, IronConstants.SupplyDefaultData);

            List<int> kingsCourtData = IronConstants.KingsCourtData;
            // Example: 4 players use KingsCourtDataSmall, while 5 or more keep the full
            // KingsCourtData.
            if (mySetup.ironPlayers.Count < 5)
            {
                kingsCourtData = IronConstants.KingsCourtDataSmall;
            }
            Has(IronAttributes.KingsCourtData, kingsCourtData);
            
            // Populate Decks
            PopulateDeck(WildlingDeck, mySetup.WildlingDeck, mySetup.WildlingDeckStacking);
            // These two decks always exist. Each PopulateDeck call takes one value from
            // Match.SelectionRandom, so moving these calls before or after the optional decks
            // above changes which seed each deck is shuffled with.
            PopulateDeck(WesterosPhaseOneDeck, mySetup.WesterosDeckOne, mySetup.WesterosDeckOneStacking);
        }

        /// <summary>
        /// Restores from serialized data through the base constructor only. This constructor sets
        /// none of this class's own fields.
        /// </summary>
        public IronPlaymat(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }
        #endregion

        #region Variety Functions
        /// <summary>
        /// Initialization function run after the playmat has been created on this client
        /// </summary>
        public void Initialize()
        {
            // Called with true so that each player's spot attributes get written from the freshly
            // sorted tracks.
            ReorderTracks(true);
            
            // The vassal deck is created here rather than in the constructor, and only when the
            // match reports a vassal game.
            if (((IronMatch)Match).IsVassalGame())
            {
                VassalDeck = new Entity(Match, "VassalDeck").MoveTo(this);
                
                PopulateDeck(VassalDeck, StandardDecks.VassalDeck);
            }
        }
        
        /// <summary>
        /// Build our Map Node entities
        /// </summary>
        public void BuildMap()
        {
            // Creates one node entity per archetype in FullMap.nodes and parents it to Map.
            // BuildNeighbors and BuildNeutralForceTokens both depend on these nodes existing.
            foreach (ArchetypeID mapArch in FullMap.nodes)
            {
                localMatch.Archetypes.CreateEntity(mapArch, localMatch, null, Map);
            }
        }
        
        /// <summary>
        /// Give our Map Nodes and Ports their Neighbors as Entity ID's instead of Archetypes
        /// </summary>
        public void BuildNeighbors()
        {
            // Only direct children of Map are processed and searched, and each neighbour archetype
            // is matched by a linear search on the ArchID attribute.
            foreach (Entity mapNode in Map.Children)
            {
                List<EntityID> neighborEntities = new List<EntityID>();
                foreach (var neighborArchID in mapNode.GetAttributeValue(TCAttributes.NeighborArchs, new List<ArchetypeID>()))
                {
                    Entity neighbor =
                        Map.Children.Find(ent => ent.GetAttribute(IronAttributes.ArchID).Value == neighborArchID);
                    // A neighbour archetype with no built node is dropped silently, so the node
                    // just has one neighbour fewer.
                    if (neighbor == null)
                    {
                        continue;
                    }

                    neighborEntities.Add(neighbor.EntityID);
                }

                // A node without NeighborArchs gets an empty list. The combat support checks and
                // the movement helpers read this attribute.
                mapNode.Has(TCAttributes.NeighborEntities, neighborEntities);
            }
        }

        /// <summary>
        /// Create any Neutral Force Tokens we need in play right now. Called after creating the Map
        /// </summary>
        /// <param name="m">Match entity</param>
        public void BuildNeutralForceTokens(Match m)
        {
            IronMatchInitData mySetup = (IronMatchInitData)localMatch.matchInitData;
            // Each candidate token from the setup is kept only when the player count lies within
            // its MinPlayers..MaxPlayers range, bounds included.
            foreach (ArchetypeID tokenArch in NeutralForceTokens.tokens(mySetup))
            {
                Archetype tokenObj = localMatch.Archetypes.Get(tokenArch);

                int playerCount = mySetup.ironPlayers.Count;
                // In Feast for Crows matches the range check uses 3 whatever the real player count
                // is.
                if (mySetup.FeastForCrows)
                {
                    playerCount = 3;
                }
                
                // A missing MinPlayers or MaxPlayers reads as 0, so a token without MaxPlayers is
                // skipped for any count of 1 or more. Example: with 4 players, a token with Min 4
                // and Max 6 is placed, and one with Min 5 is skipped.
                if (!(tokenObj.GetAttributeValue(IronAttributes.MinPlayers, 0) <= playerCount &&
                      tokenObj.GetAttributeValue(IronAttributes.MaxPlayers, 0) >= playerCount))
                {
                    continue;
                }
                
                // A token without an Index attribute goes to the BayOfIce node.
                IronNodeIndex index =
                    tokenObj.GetAttributeValue(IronAttributes.Index, IronNodeIndex.BayOfIce);
                Entity nodeToPlaceTokenOn = GetMapNodeWithIndex(index);

                // The created entity gets the match passed in as m, while the archetype lookup
                // goes through localMatch.
                localMatch.Archetypes.CreateEntity(tokenArch, m, null, nodeToPlaceTokenOn);
                
                // Only an explicit Strength of 0 locks the area; a missing Strength reads as -1
                // and leaves the area unlocked.
                if (tokenObj.GetAttributeValue(IronAttributes.Strength,  -1) == 0)
                {
                    nodeToPlaceTokenOn.Has(IronAttributes.LockedArea, true);
                }
            }
        }
        
        /// <summary>
        /// Get a reference to the human player on this client
        /// </summary>
        /// <returns>Human IronPlayer</returns>
        public IronPlayer GetHumanPlayer()
        {
            // Returns the first non-AI player in turn order, or null when every player is AI.
            return localMatch.TurnOrderedPlayers.FirstOrDefault(player => !player.IsAI);
        }
        #endregion

        #region Entity Grabbing

        /// <summary>
        /// Get reference to the Map Node with a corresponding IronNodeIndex
        /// </summary>
        /// <param name="index">IronNodeIndex to find the node for</param>
        /// <returns>Matching node</returns>
        public Entity GetMapNodeWithIndex(IronNodeIndex index)
        {
            // Searches only direct children of Map and returns the first match or null. A child
            // without Index reads as None, so asking for None returns the first unindexed child.
            return Map.Children.Find(child =>
                child.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None) == index);
        }
        
        /// <summary>
        /// Get an order from a specified thing that holds it.
        /// </summary>
        /// <param name="thing">The thing to look for an order in. Could be an order itself</param>
        /// <returns>Matching order, if one exists</returns>
        public Entity GetOrder(Entity thing)
        {
            // Returns the entity itself when it is an order; otherwise it returns the first order
            // among its direct children, or null. Grandchildren are not searched.
            if (thing.IronType() == IronTypes.Order)
            {
                return thing;
            }

            return thing.Children.FirstOrDefault(child => child.IronType() == IronTypes.Order);
        }
        
        /// <summary>
        /// Get a list of all the nodes this player can put an order on based on their units
        /// </summary>
        /// <returns>List of nodes</returns>
        public IEnumerable<Entity> GetNodesToPlaceOrders(FamilyHouses house)
        {
            // Offers a node or port when the house has a war piece there and no order of any house
            // is present yet. Land nodes and ports are checked separately.
            List<Entity> toReturn = new List<Entity>();
            foreach (var mapNode in Map.Children)
            {
                bool warPieceExists = FriendlyWarPieceExists(house, mapNode);
                bool orderExists = PieceExists(IronTypes.Order, mapNode);

                if (warPieceExists && !orderExists)
                {
                    toReturn.Add(mapNode);
                }

                if (!mapNode.HasPort()) continue; // This node doesn't have a port, so we don't have anything else to do
                
                // The cast to IronMapNode relies on HasPort being true for this node.
                Entity port = ((IronMapNode)mapNode).Port;
                bool warPieceExistsForPort = FriendlyWarPieceExists(house, port);
                bool orderExistsForPort = PieceExists(IronTypes.Order, port);
                
                if (warPieceExistsForPort && !orderExistsForPort)
                {
                    toReturn.Add(port);
                }
            }

            return toReturn;
        }
        
        /// <summary>
        /// Get all orders in play on the map
        /// </summary>
        /// <returns>List of Orders</returns>
        public IEnumerable<Entity> GetAllOrdersInPlay()
        {
            // Walks every descendant of Map, ports included, and takes at most one order from each
            // entity's direct children.
            List<Entity> allOrders = new List<Entity>();
            
            foreach (var mapNode in Map.Descendents)
            {
                foreach (var child in mapNode.Children)
                {
                    if (child.IronType() != IronTypes.Order) continue;
                    allOrders.Add(child);
                    // The break stops at the first order, so a second order under the same parent
                    // would not be returned.
                    break;
                }
            }
            return allOrders;
        }
        
        /// <summary>
        /// Get a list of orders that have been placed by a certain house
        /// </summary>
        /// <param name="house">Which house should we check for execution</param>
        /// <param name="optionalOrderType">Specify an order type to look for</param>
        /// <returns>All orders for this house that are in play</returns>
        public IEnumerable<Entity> GetOrdersInPlay(FamilyHouses house, OrderTypes optionalOrderType = OrderTypes.None)
        {
            // Collects at most one matching order from each node and at most one from its port. An
            // order counts only when it belongs to the house and, unless optionalOrderType is
            // None, lists that type.
            List<Entity> orders = new List<Entity>();
            foreach (var mapNode in Map.Children)
            {
                foreach (var child in mapNode.Children)
                {
                    bool isHouse = child.House() == house && child.IronType() == IronTypes.Order;
                    bool isWantedOrderType = true;

                    if (optionalOrderType != OrderTypes.None)
                    {
                        isWantedOrderType = child.OrderTypes().Contains(optionalOrderType);
                    }

                    // Example: when asking for Support, a March order of the same house on the
                    // node is skipped and the scan moves on to the node's later children.
                    if (!isHouse || !isWantedOrderType) continue;
                    orders.Add(child);
                    break;
                }

                // Nodes without a port are done once their own children are scanned.
                if (!mapNode.HasPort()) continue; // If no port then we don't need to care about the rest of this loop

                // Filter out children to just orders
                foreach (var child in ((IronMapNode)mapNode).Port.Children)
                {
                    // Perform checks to add orders to the list to return
                    bool isHouse = child.House() == house && child.IronType() == IronTypes.Order;
                    bool isWantedOrderType = true;

                    if (optionalOrderType != OrderTypes.None)
                    {
                        isWantedOrderType = child.OrderTypes().Contains(optionalOrderType);
                    }

                    // Same filter as for the node, applied to the port's children.
                    if (!isHouse || !isWantedOrderType) continue;
                    orders.Add(child);
                    break;
                }
            }

            return orders;
        }
        #endregion

        #region Piece type checks

        /// <summary>
        /// This check and the ones below it look only at a node's direct children, so pieces inside
        /// the node's port are not seen.
        /// </summary>
        public bool HasGarrison(Entity node)
        {
            return node.Children.Exists(child => child.IronType() == IronTypes.Garrison); 
        }

        public bool HasCastle(Entity node)
        {
            return node.Children.Exists(child => child.IronType() == IronTypes.Castle);
        }
        
        public bool HasStronghold(Entity node)
        {
            return node.Children.Exists(child => child.IronType() == IronTypes.Stronghold);
        }

        /// <summary>
        /// Returns the first neutral force token on the node, or null.
        /// </summary>
        public Entity GetNeutralForce(Entity node)
        {
            return node.Children.FirstOrDefault(child => child.IronType() == IronTypes.NeutralForceToken);
        }

        public bool HasCastleOrStronghold(Entity node)
        {
            return HasCastle(node) || HasStronghold(node);
        }

        /// <summary>
        /// Get all war pieces in play
        /// </summary>
        /// <param name="house">House of pieces to find</param>
        /// <param name="strongholdsAndCastles">Should we only grab pieces that exist at castles/strongholds</param>
        /// <returns>IEnumerable of units</returns>
        public IEnumerable<Entity> GetWarPiecesInPlay(FamilyHouses house, bool strongholdsAndCastles = false)
        {
            // With strongholdsAndCastles set, only nodes with a castle or stronghold are kept, and
            // their ports are skipped too.
            List<Entity> warPieces = new List<Entity>();

            List<Entity> mapNodes = Map.Children;
            if (strongholdsAndCastles)
            {
                mapNodes = mapNodes.Where(HasCastleOrStronghold).ToList();
            }
            
            foreach (var mapNode in mapNodes)
            {
                Entity nodeBeingChecked = mapNode;
                // The port is found here as a child whose type is Port, not through HasPort.
                Entity port = mapNode.Children.FirstOrDefault(c => c.IronType() == IronTypes.Port);

                if (port != null && !strongholdsAndCastles)
                {
                    warPieces.AddRange(FriendlyWarPieces(house, port));
                }
                
                // Different check for possibly empty node
                warPieces.AddRange(FriendlyWarPieces(house, nodeBeingChecked));
            }

            return warPieces;
        }
        
        /// <summary>
        /// Do any order type still exist, regardless of who put them down
        /// </summary>
        /// <param name="orderType">The order type we're looking for</param>
        /// <returns>True if at least 1 order exists, false otherwise</returns>
        public bool OrdersOfTypeStillExist(OrderTypes orderType)
        {
            // True when any order in play, whatever its house, lists the given type.
            return GetAllOrdersInPlay().Count(order => order.OrderTypes().Contains(orderType)) > 0;
        }

        public bool GetUnPassedRaids()
        {
            // Returns a bool, not a list: true when some raid order in play has no HasPassed set
            // or has it false.
            return GetAllOrdersInPlay().Count(order =>
                order.OrderTypes().Contains(OrderTypes.Raid) && !order.GetAttributeValue(IronAttributes.HasPassed, false)) > 0;
        }

        public bool sourceCanRaidTarget(Entity source, Entity target)
        {
            // Order of the switch cases matters. The guarded Sea-to-Port case must come before the
            // plain Sea case, which accepts every other target type.
            IronTypes sourceType = source.IronType();
            IronTypes targetType = target.IronType();
            
            switch (sourceType)
            {
                // Land may raid only land, and a port may raid only sea. Land raiding sea or port,
                // and port raiding land, fall through to false.
                case IronTypes.Land when targetType == IronTypes.Land:
                case IronTypes.Port when targetType == IronTypes.Sea:
                    return true; // Land -> Land, Port -> Sea

                // A fleet in a sea zone may raid a port only when that port opens onto the same
                // sea zone.
                case IronTypes.Sea when targetType == IronTypes.Port:
                    // Check that the port's sea zone is the raiding sea zone
                    IronMatch localMatch = (IronMatch) Match;
                    // target.Parent is the land node that owns the port. Its port-sea archetype
                    // gives an Index, and the node with that Index must be the raiding source.
                    // Example: a raid from the port's own sea returns true, and a raid from any
                    // other sea returns false.
                    ArchetypeID portSeaArchID = target.Parent.PortSeaDirection();
                    Archetype portSeaArch = localMatch.Archetypes.Get(portSeaArchID);
                    IronNodeIndex portSeaShouldBeIndex =
                        portSeaArch.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
                    Entity sourceNode = GetMapNodeWithIndex(portSeaShouldBeIndex);
                    return sourceNode == source;

                case IronTypes.Sea:
                    return true;
            }

            return false;
        }

        public bool EnemyPieceExists(FamilyHouses house, Entity node)
        {
            // Any child of another house whose type is in enemyPieces makes this true, power
            // tokens included.
            return node.Children.Where(child =>
                child.House() != house && enemyPieces.Contains(child.IronType())).Any();
        }
        
        /// <summary>
        /// The result is evaluated lazily, so node.Children is scanned again each time it is
        /// enumerated.
        /// </summary>
        public IEnumerable<Entity> EnemyWarPieces(FamilyHouses house, Entity node)
        {
            return node.Children.Where(child =>
                child.House() != house && enemyWarPieces.Contains(child.IronType()));
        }
        
        public bool EnemyWarPieceExists(FamilyHouses house, Entity node)
        {
            return !EnemyWarPieces(house, node).IsEmpty();
        }
        
        /// <summary>
        /// Does an enemy of the current house exist or does this belong to an enemy and there are no troops
        /// </summary>
        /// <param name="ourHouse">Our current house</param>
        /// <param name="node">Map node to check</param>
        /// <returns>True if an enemy or if belongs to an enemy and there's no friendly troops alongside. False otherwise</returns>
        public bool EnemyOwned(FamilyHouses ourHouse, Entity node)
        {
            // True when an enemy piece is present, or when the node is another house's home area
            // and this house has no piece there.
            bool enemyExists = EnemyPieceExists(ourHouse, node);
            // Despite the variable name, this uses FriendlyPieceExists, so a friendly power token
            // or garrison is enough to block the home-area clause.
            bool friendlyWarPieceExists = FriendlyPieceExists(ourHouse, node);
            
            FamilyHouses controlledByHouse = node.HomeArea();
            // Example: house A's power token on house B's home area, with no B pieces, gives
            // false. Without the token the result is true.
            bool controlledByEnemyNoTroops = controlledByHouse != FamilyHouses.None && 
                                             controlledByHouse != ourHouse && !friendlyWarPieceExists;

            return enemyExists || controlledByEnemyNoTroops;
        }
        
        public IEnumerable<Entity> FriendlyWarPieces(FamilyHouses house, Entity node)
        {
            return node.Children.Where(child =>
                child.House() == house && friendlyWarPieces.Contains(child.IronType()));
        }
        
        public bool FriendlyWarPieceExists(FamilyHouses house, Entity node)
        {
            return FriendlyWarPieces(house, node).Any();
        }
        
        public bool FriendlyPieceExists(FamilyHouses house, Entity node)
        {
            return node.Children.Where(child =>
                child.House() == house &&
                friendlyPieces.Contains(child.IronType())).Any();
        }
        
        /// <summary>
        /// Counts every child of the house whatever its type, orders and tokens included. The
        /// comparison is strict, so amt 1 needs at least 2 such children.
        /// </summary>
        public bool FriendlyPieceCountGreaterThanExists(FamilyHouses house, int amt, Entity node)
        {
            return node.Children.Count(child => child.House() == house) > amt;
        }

        /// <summary>
        /// True when the house has any piece here, or when the node is its home area and no enemy
        /// piece is present. It can be true on the same node where EnemyOwned is also true.
        /// </summary>
        public bool FriendlyOwned(FamilyHouses house, Entity node)
        {
            bool friendlyExists = FriendlyPieceExists(house, node);
            bool enemyExists = EnemyPieceExists(house, node);
            
            bool controlledByHouse = node.HomeArea() == house;
            return friendlyExists || (controlledByHouse && !enemyExists);
        }

        public bool PieceExists(IronTypes type, Entity node)
        {
            return GetPossiblePiece(type, node) != null;
        }
        
        public Entity GetPossiblePiece(IronTypes type, Entity node)
        {
            // Matches on type only, for any house; returns the first such child or null.
            return node.Children.FirstOrDefault(child =>
                child.IronType() == type);
        }
        #endregion
        
        #region Combat Logic
        /// <summary>
        /// attackDefense 1 adds neutral force token strength, and attackDefense 0 with
        /// siegeEngineValid adds a flat 4 for each siege engine. Example: two footmen, a knight and
        /// one siege engine with attackDefense 0 give 1+1+2+4 = 8.
        /// </summary>
        public int GetAttackPowerForNode(FamilyHouses house, Entity node, int attackDefense, bool siegeEngineValid, bool includeSupport = false)
        {
            int attackPower = 0;
            // Keeps the house's non-routed units, plus every neutral force token on the node
            // whatever its house or routed state.
            Func<Entity, bool> ourUnits = child =>
                (child.House() == house && !child.GetAttributeValue(IronAttributes.Routed, false)) ||
                child.IronType() == IronTypes.NeutralForceToken;

            List<Entity> units = node.Children.Where(ourUnits).ToList();
            
            foreach (var child in units)
            {
                IronTypes type = child.IronType();
                switch (type)
                {
                    case IronTypes.Footman:
                        // The defaults 1, 2 and 1 apply only when the unit has no Strength
                        // attribute.
                        attackPower += child.GetAttributeValue(IronAttributes.Strength, 1);
                        break;
                    case IronTypes.Knight:
                        attackPower += child.GetAttributeValue(IronAttributes.Strength, 2);
                        break;
                    case IronTypes.Ship:
                        attackPower += child.GetAttributeValue(IronAttributes.Strength, 1);
                        break;
                    case IronTypes.NeutralForceToken:
                        if (attackDefense == 1)
                        {
                            attackPower += child.GetAttributeValue(IronAttributes.Strength, 0);
                        }
                        break;
                    case IronTypes.SiegeEngine:
                        if (attackDefense == 0 && siegeEngineValid)
                        {
                            attackPower += 4;
                        }
                        break;
                }
            }

            // Without includeSupport only the node's own units are counted.
            if (!includeSupport)
            {
                return attackPower;
            }
            
            // Attack strength support
            var neighborEntities = node.GetAttributeValue(TCAttributes.NeighborEntities,
                new List<EntityID>());
            // Support comes only from the same house's Support orders whose parent node or port is
            // listed in this node's NeighborEntities and passes AbleToSupport.
            foreach (var supportingUnit in GetOrdersInPlay(house, OrderTypes.Support))
            {
                if (!neighborEntities.Contains(supportingUnit.Parent.EntityID) ||
                    !AbleToSupport(node, supportingUnit.Parent))
                {
                    continue;
                }

                // Every footman, ship, knight and valid siege engine under the supporting parent
                // is added, with no house or routed check.
                foreach (var child in supportingUnit.Parent.Children)
                {
                    switch (child.IronType())
                    {
                        case IronTypes.Footman:
                        case IronTypes.Ship:
                            attackPower += child.GetAttributeValue(IronAttributes.Strength, 1);
                            break;
                        case IronTypes.Knight:
                            attackPower += child.GetAttributeValue(IronAttributes.Strength, 2);
                            break;
                        // Here a siege engine adds its Strength attribute, defaulting to 4, and
                        // attackDefense is not checked. In the node's own count above it is a flat
                        // 4.
                        case IronTypes.SiegeEngine:
                            if (siegeEngineValid)
                            {
                                attackPower += child.GetAttributeValue(IronAttributes.Strength, 4);
                            }
                            break;
                    }
                }

                // The support order's own Strength, defaulting to 0, is added once for each
                // supporting order.
                attackPower += supportingUnit.GetAttributeValue(IronAttributes.Strength, 0);
            }

            return attackPower;
        }

        /// <summary>
        /// Anyone on a node with units that aren't your own. Used for raids and retreat
        /// </summary>
        /// <param name="ourHouse">And house that doesn't have units here</param>
        /// <param name="node">Node ot check</param>
        /// <returns>Number of such units</returns>
        public int GetAnyDefensiveUnits(FamilyHouses ourHouse, Entity node)
        {
            // Counts how many unit-like pieces of other houses are on the node, garrisons and
            // neutral force tokens included; routed units are counted too. Orders and power tokens
            // are not counted.
            IEnumerable<Entity> enemyUnits = node.Children.Where(child => child.House() != ourHouse);
            int count = 0;
            foreach (var unit in enemyUnits)
            {
                IronTypes type = unit.IronType();
                if (type is IronTypes.Footman or IronTypes.Knight or IronTypes.Ship or IronTypes.SiegeEngine
                    or IronTypes.Garrison or IronTypes.NeutralForceToken)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Get the defense power that's available for a certain house in a node
        /// </summary>
        /// <param name="ourHouse">Our own house that doesn't have any units in this node (should be the house attacking)</param>
        /// <param name="node">Node to get troops from</param>
        /// <returns>Combat strength value</returns>
        public int GetDefenseValueForNode(FamilyHouses ourHouse, Entity node)
        {
            // Sums the non-routed children of every house other than ourHouse.
            int defenseStrength = 0;
            IEnumerable<Entity> children = node.Children.Where(child =>
                child.House() != ourHouse && !child.GetAttributeValue(IronAttributes.Routed, false));

            // Ends up as the house of the last non-order piece in child order. It decides whose
            // support orders are added, so with pieces of two other houses present, the later
            // one's support is counted.
            FamilyHouses previousHouse = FamilyHouses.None;
            foreach (var child in children)
            {
                IronTypes type = child.IronType();
                FamilyHouses currentHouse = child.House();
                switch (type)
                {
                    case IronTypes.Footman:
                    case IronTypes.Ship:
                        defenseStrength += child.GetAttributeValue(IronAttributes.Strength, 1);
                        previousHouse = currentHouse;
                        break;
                    case IronTypes.Knight:
                        defenseStrength += child.GetAttributeValue(IronAttributes.Strength, 2);
                        previousHouse = currentHouse;
                        break;
                    case IronTypes.Garrison:
                    case IronTypes.NeutralForceToken:
                        defenseStrength += child.GetAttributeValue(IronAttributes.Strength, 0);
                        previousHouse = currentHouse;
                        break;
                    // Another house's Defense order adds its Strength, defaulting to 0, but does
                    // not set previousHouse.
                    case IronTypes.Order:
                        if (child.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.Defense))
                        {
                            defenseStrength += child.GetAttributeValue(IronAttributes.Strength, 0);
                        }
                        break;
                    case IronTypes.SiegeEngine:
                        // Siege engines add no defence strength but still set the supporting
                        // house.
                        previousHouse = currentHouse;
                        break;
                }
            }

            // Example: house B has a footman, a knight and a +1 defense order, giving 1+2+1 = 4;
            // B's neighbouring support is then added. With no pieces other than orders,
            // previousHouse stays None and no support is added.
            if (previousHouse != FamilyHouses.None)
            {
                var neighborEntities = node.GetAttributeValue(TCAttributes.NeighborEntities,
                    new List<EntityID>());
                foreach (var supportingUnit in GetOrdersInPlay(previousHouse, OrderTypes.Support))
                {
                    if (!neighborEntities.Contains(supportingUnit.Parent.EntityID) ||
                        !AbleToSupport(node, supportingUnit.Parent))
                    {
                        continue;
                    }

                    // Only footmen, ships and knights add support strength when defending; siege
                    // engines add nothing here.
                    foreach (var child in supportingUnit.Parent.Children)
                    {
                        switch (child.IronType())
                        {
                            case IronTypes.Footman:
                            case IronTypes.Ship:
                                defenseStrength += child.GetAttributeValue(IronAttributes.Strength, 1);
                                break;
                            case IronTypes.Knight:
                                defenseStrength += child.GetAttributeValue(IronAttributes.Strength, 2);
                                break;
                        }
                    }

                    defenseStrength += supportingUnit.GetAttributeValue(IronAttributes.Strength, 0);
                }
            }

            return defenseStrength;
        }
        #endregion
        
        #region Court Positions
        /// <summary>
        /// Reorder our track icons to be in the right order
        /// </summary>
        /// <param name="firstReorder">Is this the first time we're reordering the tracks</param>
        public void ReorderTracks(bool firstReorder = false)
        {
            // Repeats the same three steps for each track: sort the houses, store the list, then
            // move the track token to the player the match reports.
            IronMatch localMatch = (IronMatch)Match;
            List<FamilyHouses> ironThroneOrder = GetOrderForAttr(IronAttributes.IronThroneSpot, firstReorder);
            Has(IronAttributes.IronThroneTrack, ironThroneOrder);
            IronThroneToken.MoveTo(localMatch.GetIronThronePlayer());
            // Spots are written back to the players only on the first reorder, so later calls
            // leave the players' spot attributes untouched.
            if (firstReorder)
            {
                UpdatePlayerInfluenceOrder(IronAttributes.IronThroneTrack, IronAttributes.IronThroneSpot);
            }

            List<FamilyHouses> fiefdomOrder = GetOrderForAttr(IronAttributes.FiefdomSpot, firstReorder);
            Has(IronAttributes.FiefdomTrack, fiefdomOrder);
            SwordToken.MoveTo(localMatch.GetValyrianSwordPlayer());
            if (firstReorder)
            {
                UpdatePlayerInfluenceOrder(IronAttributes.FiefdomTrack, IronAttributes.FiefdomSpot);
            }
            
            List<FamilyHouses> kingsCourtOrder = GetOrderForAttr(IronAttributes.KingsCourtSpot, firstReorder);
            Has(IronAttributes.KingsCourtTrack, kingsCourtOrder);
            RavenToken.MoveTo(localMatch.GetRavenPlayer());
            if (firstReorder)
            {
                UpdatePlayerInfluenceOrder(IronAttributes.KingsCourtTrack, IronAttributes.KingsCourtSpot);
            }
        }

        /// <summary>
        /// Get the order of houses for a specific track
        /// </summary>
        /// <param name="definition">Attribute definition to use to reorder by</param>
        /// <param name="firstReorder">Is this the first time we're reordering the tracks</param>
        /// <returns>List of houses descending</returns>
        public List<FamilyHouses> GetOrderForAttr(AttributeDefinition<int?> definition, bool firstReorder = false)
        {
            // Sorts ascending by the spot attribute (missing reads as 0), so spot 0 comes first.
            // OrderBy is stable, so tied players keep their turn order.
            var sortedOrder = localMatch.TurnOrderedPlayers.OrderBy(player => player.GetAttributeValue(definition, 0));
            if (firstReorder)
            {
                // On the first reorder, non-vassals come before vassals and are then sorted by
                // spot. Example: A spot 2, B spot 0 and a vassal, C spot 1 gives C, A, B; without
                // firstReorder the order is B, C, A.
                sortedOrder = sortedOrder.OrderBy(player =>
                    player.GetAttributeValue(IronAttributes.IsVassal, false)).ThenBy(player =>
                    player.GetAttributeValue(definition, 0));
            }

            return sortedOrder.Select(player => player.House()).ToList();
        }

        /// <summary>
        /// Update our information about influence spots
        /// </summary>
        /// <param name="trackOrder">Track attr for the tracks</param>
        /// <param name="trackSpot">Attr for the house's spot on the track</param>
        private void UpdatePlayerInfluenceOrder(AttributeDefinition<List<FamilyHouses>> trackOrder,
            AttributeDefinition<int?> trackSpot)
        {
            foreach (IronPlayer player in localMatch.TurnOrderedPlayers)
            {
                FamilyHouses playerHouse = player.House();
                // The spot is the house's index in the stored track, or -1 when the house is
                // missing from it.
                int spot = GetAttributeValue(trackOrder, new List<FamilyHouses>()).IndexOf(playerHouse);
                player.Has(trackSpot, spot);
            }
        }

        public List<FamilyHouses> KingsCourtTrack()
        {
            // A missing track attribute yields an empty list, so the matching index getter returns
            // -1.
            return GetAttribute(IronAttributes.KingsCourtTrack)?.Value ?? new List<FamilyHouses>();
        }

        public int GetKingsCourtIndex(FamilyHouses house)
        {
            return KingsCourtTrack().IndexOf(house);
        }

        public List<FamilyHouses> IronThroneTrack()
        {
            return GetAttribute(IronAttributes.IronThroneTrack)?.Value ?? new List<FamilyHouses>();
        }

        public int GetIronThroneIndex(FamilyHouses house)
        {
            return IronThroneTrack().IndexOf(house);
        }

        public List<FamilyHouses> FiefdomTrack()
        {
            return GetAttribute(IronAttributes.FiefdomTrack)?.Value ?? new List<FamilyHouses>();
        }

        public int GetFiefdomIndex(FamilyHouses house)
        {
            return FiefdomTrack().IndexOf(house);
        }
        #endregion

        #region Variety Functions

        /// <summary>
        /// Create our entities for the pile based on an archetype list
        /// </summary>
        /// <param name="pile">Entity to act as the pile</param>
        /// <param name="archs">Archs to add to this pile</param>
        /// <param name="indexToSkip">An index to not shuffle on</param>
        /// <param name="shuffle">Should we shuffle this deck</param>
        private void PopulateDeck(Entity pile, List<ArchetypeID> archs, int indexToSkip = 0, bool shuffle = true)
        {
            // Creates one entity per archetype in list order, parented to the pile.
            foreach (var card in archs)
            {
                localMatch.Archetypes.CreateEntity(card, localMatch, null, pile);
            }
            
            // With shuffle false, the cards stay in list order and no random value is consumed.
            if (!shuffle) return;

            // Draws exactly one value from SelectionRandom per shuffled deck.
            int seed = Match.SelectionRandom.Next();

            // Shuffles every child of the pile, not only the cards just added.
            pile.Children.Shuffle(indexToSkip, seed);
        }
        
        // Returns false if a land node would support combat in a sea zone
        public bool AbleToSupport(Entity combatNode, Entity supportingNode)
        {
            IronTypes combatType = combatNode.IronType();
            IronTypes supportType = supportingNode.IronType();

            // Rejects only a land node supporting combat in a sea zone. Every other pairing, such
            // as a port supporting a sea battle, is allowed.
            return !(combatType == IronTypes.Sea && supportType == IronTypes.Land);
        }
        
        public List<Entity> GetSeaPath(FamilyHouses house, Entity source, Entity dest, List<Entity> existingPath)
        {
            // Neighbour IDs are resolved through Match.Entities each time the sequence is
            // enumerated.
            IEnumerable<Entity> seaNeighbors =
                source.GetAttributeValue(TCAttributes.NeighborEntities, new List<EntityID>()).Select(nID =>
                    Match.Entities[nID]);
            // When source already borders dest, the path built so far is returned unchanged. With
            // an empty starting path, an empty result can therefore mean either an adjacent
            // destination or no path.
            if (seaNeighbors.Contains(dest))
            {
                return existingPath;
            }
            
            List<Entity> connectingPath = new List<Entity>();
            IronPlaymat localPlaymat = (IronPlaymat)Match.Playmat;
            foreach (var neighbor in seaNeighbors)
            {
                bool friendlyWarPieceExists = localPlaymat.FriendlyWarPieceExists(house, neighbor);
                // Only sea zones holding the house's war pieces and not already on the current
                // path are explored. Zones reached by other branches may be explored again.
                if (neighbor.IronType() == IronTypes.Sea && friendlyWarPieceExists && !existingPath.Contains(neighbor))
                {
                    List<Entity> newPath = existingPath.Concat(new List<Entity> {neighbor}).ToList();
                    List<Entity> possiblePath = GetSeaPath(house, neighbor, dest, newPath);

                    // A failed branch returns an empty list, shorter than newPath, so it is
                    // rejected. Among successful branches the shortest is kept. Example: source to
                    // S1 (fleet), and S1 borders dest, gives the path [S1].
                    if (possiblePath.Count >= newPath.Count && (connectingPath.IsEmpty() || possiblePath.Count < connectingPath.Count))
                    {
                        connectingPath = possiblePath;
                    }
                }
            }

            // Empty when no chain of friendly-held sea zones reaches dest.
            return connectingPath;
        }

        public IEnumerable<Entity> GetLandToMoveTo(Entity startingArea, IEnumerable<Entity> neighboringMapNodes, FamilyHouses house)
        {
            // Land neighbours are kept directly, and sea neighbours holding the house's war pieces
            // are expanded further by GetLandRegionsOffOfOwnedWater.
            List<Entity> land = new List<Entity>();
            List<Entity> water = new List<Entity>();

            foreach (var child in neighboringMapNodes)
            {
                IronTypes childType = child.IronType();
                // Neighbours that are neither land nor sea, such as ports, are not kept directly.
                if (childType == IronTypes.Land)
                {
                    land.Add(child);
                }

                bool friendlyWarPieceExists = FriendlyWarPieceExists(house, child);
                if (childType == IronTypes.Sea && friendlyWarPieceExists)
                {
                    water.Add(child);
                }
            }

            IEnumerable<Entity> toReturn = land;
            foreach (Entity waterNode in water)
            {
                // Each sea zone starts with an empty visited list, so zones shared by several
                // chains are walked once per chain.
                IEnumerable<Entity> additionalLand = GetLandRegionsOffOfOwnedWater(house, new List<Entity>(), waterNode);
                toReturn = toReturn.Concat(additionalLand).ToList();
            }

            // Removes duplicates and the starting area. Enemy presence is not checked here.
            return toReturn.Distinct().Where(node => node.EntityID != startingArea.EntityID);
        }
        
        public IEnumerable<Entity> GetLandRegionsOffOfOwnedWater(FamilyHouses house, IEnumerable<Entity> currentSeaZonesChecked, Entity node)
        {
            List<Entity> foundLand = new List<Entity>();

            // Stops when the node is already on the current chain. This visited list covers only
            // the current chain, so duplicates can still occur and the caller removes them.
            if (currentSeaZonesChecked.Contains(node)) // Don't go over old sealands 
            {
                return foundLand;
            }
            
            IronPlaymat localPlaymat = (IronPlaymat) Match.Playmat;
            
            foreach (EntityID neighborID in node.GetAttributeValue(TCAttributes.NeighborEntities, new List<EntityID>()))
            {
                Entity neighbor = Match.Entities[neighborID];
                
                // Owned checks
                bool neighborHasOurWarPieces = localPlaymat.FriendlyWarPieceExists(house, neighbor);

                bool isWaterNode = neighbor.IronType() == IronTypes.Sea;
                // Sea neighbours with friendly war pieces are entered recursively with this node
                // added to the chain. Sea zones without them end that branch.
                if (isWaterNode && neighborHasOurWarPieces)
                {
                    IEnumerable<Entity> updatedIterated = currentSeaZonesChecked.Concat(new List<Entity>{node});
                    IEnumerable<Entity> recursiveCallList = GetLandRegionsOffOfOwnedWater(house, updatedIterated, neighbor);
                    foundLand = foundLand.Concat(recursiveCallList).ToList();
                }
                else if (!isWaterNode)
                {
                    // Every neighbour whose type is not Sea is collected, so ports as well as land
                    // can be returned.
                    foundLand = foundLand.Concat(new List<Entity>{neighbor}).ToList();
                }
            }

            return foundLand;
        }
        #endregion
    }
}
