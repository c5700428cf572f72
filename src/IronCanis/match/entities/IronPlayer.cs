/*
 * Represents one match player and answers the rules queries made on its behalf. The constructor
 * copies starting attributes from the player's archetype and creates the player's child zones;
 * init must then run, once the playmat exists, to choose the AI profile and selection filter and
 * to place starting pieces, orders, cards and garrisons. Most public methods build maps from
 * entity IDs to TargetInformation arrays, or MoveKey lists, that describe what may be selected at
 * a step. Supply ties them together: army sizes from GetControlledNodes, GetControlledPorts and
 * GetOtherArmySizes are tested by validSupplyCheck against IronConstants.SupplyDefaultData.
 * SelectFrom passes AI selections to aiProfile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Networking.selection;
using Networking.selection.messages;
using Networking.selection.targetinformation;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils;
using Canis.utils.ids;
using Canis.utils.localization;
using canis.archetypes;
using gamelib.IronCanis.entities;
using IronCanis.archetypes;
using IronCanis.data;
using IronCanis.data.Achievements;
using IronCanis.data.attributes;
using IronCanis.match.ai;
using IronCanis.match.targetInformation;
using IronCanis.networking.messages.outgoing;
using IronCanis.networking.protobuf;
using Logging;
using Utils;
using Action = Canis.actions.Action;

namespace IronCanis.match.entities
{
    public partial class IronPlayer : PlayerEntity
    {
        /// <summary>
        /// Child zones of this player, each created in the first constructor and moved under the
        /// player. TidesOfBattleArea is assigned only when the match uses Tides of Battle;
        /// otherwise it stays null.
        /// </summary>
        public readonly Entity Hand, Discard, ShipPool, KnightPool, FootmanPool, SiegeEnginePool, PowerPool, OrderPool, TidesOfBattleArea;
        /// <summary>
        /// Assigned only when the match init data enables Feast For Crows, so code that reads it
        /// must either run only in that mode or check ScoredObjectives for null first, as the
        /// objective selection methods do.
        /// </summary>
        public readonly Entity ObjectivesHand;
        public readonly Entity ScoredObjectives;
        /// <summary>
        /// Set in init from the scenario ID; SelectFrom, SpecialTargets and
        /// GetDistanceToClosestTarget read it, so calling them before init dereferences null.
        /// </summary>
        public AIProfile aiProfile;
        /// <summary>
        /// Created in init after the selection filter, with this player passed in.
        /// </summary>
        public AchievementCollector achievements;
        /// <summary>
        /// Chosen in init alongside aiProfile; its init method is called there before any pieces
        /// are created.
        /// </summary>
        public IronPlayerSelectionFiltering playerSelectionFilter;
        /// <summary>
        /// Read once from the archetype in the constructor; several methods use it directly instead
        /// of re-reading the House attribute, so the two must stay equal.
        /// </summary>
        public readonly FamilyHouses ourHouse;
        public readonly IronMatch IronMatch;

        /// <summary>
        /// Copies per-player starting values from the archetype into this player's attributes and
        /// creates the empty zone entities; pieces, orders and cards are not created here but in
        /// init. Every archetype read supplies a default, so a missing value gives 0, false, None
        /// or the placeholder name rather than an exception.
        /// </summary>
        public IronPlayer(IronMatch m, AccountID accountID, string name, ArchetypeID archID, bool isAI) : base(m, accountID, name)
        {
            IronMatch = m;
            // The cast assumes the match was started with IronMatchInitData; any other init data
            // type throws InvalidCastException here.
            var initData = (IronMatchInitData)IronMatch.matchInitData;
            Archetype playerArchetype = IronMatch.Archetypes.Get(archID);
            ourHouse = playerArchetype.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            // House is stored both as an attribute and in ourHouse; GetControlledNodes,
            // GetHomeArea and other queries read the attribute.
            Has(IronAttributes.ArchID, archID);
            Has(IronAttributes.House, ourHouse);

            Has(IronAttributes.Score, playerArchetype.GetAttributeValue<int>(IronAttributes.Score, 0));

            Has(TCAttributes.Name, playerArchetype.GetAttributeValue<LocalizableText>(TCAttributes.Name, new LocalizableText("NONAMEFOUND")));
            Has(IronAttributes.Supply, playerArchetype.GetAttributeValue<int>(IronAttributes.Supply, 0));

            // The three track positions come straight from the archetype and default to 0 when
            // absent.
            Has(IronAttributes.IronThroneSpot, playerArchetype.GetAttributeValue<int>(IronAttributes.IronThroneSpot, 0));
            Has(IronAttributes.FiefdomSpot, playerArchetype.GetAttributeValue<int>(IronAttributes.FiefdomSpot, 0));
            Has(IronAttributes.KingsCourtSpot, playerArchetype.GetAttributeValue<int>(IronAttributes.KingsCourtSpot, 0));

            // A per-player random value drawn from the match's random source when the player is
            // created.
            Has(IronAttributes.DifficultySwitcher, Match.Random.Next(2));
            Has(IronAttributes.ObjectivesButtonActive, true);

            // Each zone is an Entity owned by this player and moved under it, so it appears among
            // the player's descendants; later queries use the zones' Children as the card and
            // piece lists.
            Hand = new Entity(m, this, null, "Hand").MoveTo(this);
            Discard = new Entity(m, this, null, "Discard").MoveTo(this);
            ShipPool = new Entity(m, this, null, "ShipPool").MoveTo(this);
            KnightPool = new Entity(m, this, null, "KnightPool").MoveTo(this);
            FootmanPool = new Entity(m, this, null, "FootmanPool").MoveTo(this);
            SiegeEnginePool = new Entity(m, this, null, "SiegeEnginePool").MoveTo(this);
            PowerPool = new Entity(m, this, null, "PowerPool").MoveTo(this);
            OrderPool = new Entity(m, this, null, "OrderPool").MoveTo(this);

            // Only created for Tides of Battle matches; in other matches the field is null.
            if (IronMatch.IsTidesOfBattle)
            {
                TidesOfBattleArea = new Entity(m, this, null, "TidesOfBattlePile").MoveTo(this);
            }

            // Both objective zones exist only in Feast For Crows matches; GetAFFCInitialSelection
            // and GetAFFCScoringSelection check ScoredObjectives for null to detect this.
            if (initData.FeastForCrows)
            {
                ObjectivesHand = new Entity(m, this, null, "ObjectivesHand").MoveTo(this);
                ScoredObjectives = new Entity(m, this, null, "ScoredObjectives").MoveTo(this);
            }
        }

        /// <summary>
        /// Second-phase setup that needs the playmat and map: picks the AI profile and selection
        /// filter, fills the pools with pieces and orders, moves starting pieces onto the map,
        /// deals the deck into Hand, sets up objectives, and places garrisons. Steps depend on
        /// order: pieces must exist in pools before MoveStartingPieces takes from them, and the
        /// home area must be marked before TotalLandAreaControlled is counted, because
        /// GetControlledNodes treats an uncontested own home area as controlled.
        /// </summary>
        public void init()
        {
            var m = (IronMatch)this.Match;
            var ip = (IronPlaymat)this.Match.Playmat;
            var house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            // GetAttribute(...).Value assumes the ArchID attribute was set; the first constructor
            // always sets it, but a player built from serialized data might not have it.
            ArchetypeID archID = GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
            Archetype playerArchetype = m.Archetypes.Get(archID);
            var initData = (IronMatchInitData)m.matchInitData;

            // AI and human players use separate attribute entities for selection filtering; the
            // chosen name is passed to every filter constructor below.
            string AttributeID = IsAI ? "AISelectionAttrsEnt" : "SelectionAttrsEnt";

            // Tutorial and campaign scenarios get fixed profiles and filters; any other scenario
            // ID falls to the default branch, which picks by expansion and difficulty.
            switch (initData.scenarioID)
            {
                case "Tutorial01":
                    aiProfile = new TutorialOneAIProfile(this, Match);
                    playerSelectionFilter = new IronPlayerSelectionFilterGame1(Match, AttributeID);
                    break;
                case "Tutorial02":
                    aiProfile = new TutorialTwoAIProfile(this, Match);
                    playerSelectionFilter = new IronPlayerSelectionFilterGame2(Match, AttributeID);
                    break;
                case "Tutorial02Reload":
                    aiProfile = new TutorialTwoAIProfile(this, Match);
                    playerSelectionFilter = new IronPlayerSelectionFilterGame2Reload(Match, AttributeID);
                    break;
                case "Tutorial03":
                    aiProfile = new TutorialThreeAIProfile(this, Match);
                    playerSelectionFilter = new IronPlayerSelectionFilterGame3(Match, AttributeID);
                    break;
                case "Campaign03":
                    aiProfile = new StandardAIProfile(this, Match);
                    // A larger distance scalar multiplies the score from
                    // GetDistanceToClosestTarget, so targets weigh more in this scenario than with
                    // the profile's own default.
                    aiProfile.distanceScalar = 1000;
                    aiProfile.ignoreValuableTargetStr = true;
                    playerSelectionFilter = new IronPlayerSelectionFiltering(Match, AttributeID);
                    break;
                case "Campaign04":
                    aiProfile = new StandardAIProfile(this, Match);
                    aiProfile.distanceScalar = 500;
                    aiProfile.ignoreValuableTargetStr = true;
                    playerSelectionFilter = new IronPlayerSelectionFiltering(Match, AttributeID);
                    break;
                case "Campaign09":
                    aiProfile = new StandardAIProfile(this, Match);
                    // Round numbers on which this profile will not play raid orders.
                    aiProfile.DontPlayRaidOrdersOnRounds = new List<int> { 1, 4, 6, 9, 10 };
                    playerSelectionFilter = new IronPlayerHardSelectionFilters(Match, this, AttributeID);
                    break;
                // Feast For Crows matches use the AFFC profile; the hard selection filter is used
                // only when the AI level equals Hard and Dance With Dragons is off, otherwise the
                // standard filter is used.
                default:
                    if (m.FeastForCrows)
                    {
                        aiProfile = new AFFCAIProfile(this, Match);
                    }
                    else
                    {
                        aiProfile = new StandardAIProfile(this, Match);
                    }
                    var aiLevel = GetAttributeValue<int>(IronAttributes.AILevel, 0);
                    if (aiLevel == (int)IronAIPlayer.Types.Difficulty.Hard && !m.DanceWithDragons)
                    {
                        playerSelectionFilter = new IronPlayerHardSelectionFilters(Match, this, AttributeID);
                    }
                    else
                    {
                        playerSelectionFilter = new IronPlayerSelectionFiltering(Match, AttributeID);
                    }
                    break;
            }
            // Filter initialisation runs once here, after the filter is chosen and before pieces
            // exist.
            playerSelectionFilter.init();
            // Difficulty is copied from the AILevel attribute after the profile is built, so it
            // overrides anything the profile constructor set; SpecialTargets later passes this
            // value to IronConstants.GetValidTargets.
            aiProfile.Difficulty = GetAttributeValue<int>(IronAttributes.AILevel, 0);

            this.achievements = new AchievementCollector(this);

            // Each unit type gets its full allotment created in its own pool; MoveStartingPieces
            // later moves some of them onto the map.
            CreateInitialPieces(ShipArchetype.archID, IronConstants.MaxShips, ShipPool, m, house);
            CreateInitialPieces(FootmanArchetype.archID, IronConstants.MaxFootman, FootmanPool, m, house);
            CreateInitialPieces(KnightArchetype.archID, IronConstants.MaxKnights, KnightPool, m, house);
            CreateInitialPieces(SiegeEngineArchetype.archID, IronConstants.MaxSiegeEngines, SiegeEnginePool, m, house);
            // A vassal gets MaxVassalPower tokens straight into its own PowerPool and none in the
            // shared pool. A non-vassal gets MaxHousePower tokens in the playmat's shared
            // PowerTokenPool plus StartingPower tokens in its own pool, so starting map tokens for
            // it are taken from the shared pool.
            if (GetAttributeValue<bool>(IronAttributes.IsVassal, false))
            {
                CreateInitialPieces(HousePowerArchetype.archID, IronConstants.MaxVassalPower, PowerPool, m, house);
            }
            else
            {
                CreateInitialPieces(HousePowerArchetype.archID, IronConstants.MaxHousePower, ip.PowerTokenPool, m, house);
                CreateInitialPieces(HousePowerArchetype.archID, IronConstants.StartingPower, PowerPool, m, house);
            }

            // Orders are created after the pools exist; the order set depends on the scenario and
            // vassal status.
            CreateOrders(m, house);

            // Each array lists the map node indices where one piece of that kind starts; a missing
            // attribute gives an empty array, so nothing moves for that kind.
            IronNodeIndex[] startShips = playerArchetype.GetAttributeValue<IronNodeIndex[]>(IronAttributes.StartingShips, System.Array.Empty<IronNodeIndex>());
            IronNodeIndex[] startKnights = playerArchetype.GetAttributeValue<IronNodeIndex[]>(IronAttributes.StartingKnights, System.Array.Empty<IronNodeIndex>());
            IronNodeIndex[] startFootmen = playerArchetype.GetAttributeValue<IronNodeIndex[]>(IronAttributes.StartingFootmen, System.Array.Empty<IronNodeIndex>());
            IronNodeIndex[] startSiege = playerArchetype.GetAttributeValue<IronNodeIndex[]>(IronAttributes.StartingSiegeEngines, System.Array.Empty<IronNodeIndex>());
            IronNodeIndex[] startPower = playerArchetype.GetAttributeValue<IronNodeIndex[]>(IronAttributes.StartingPowerTokens, System.Array.Empty<IronNodeIndex>());

            // Each index consumes one piece from the given pool, so an archetype listing more
            // indices than the pool holds makes First() throw inside MoveStartingPieces.
            MoveStartingPieces(startShips, ShipPool, ip);
            MoveStartingPieces(startKnights, KnightPool, ip);
            MoveStartingPieces(startFootmen, FootmanPool, ip);
            MoveStartingPieces(startSiege, SiegeEnginePool, ip);
            // Starting power tokens come from the shared playmat pool, which holds every house's
            // tokens; MoveStartingPieces filters non-ship pieces by this player's house for that
            // reason.
            MoveStartingPieces(startPower, ip.PowerTokenPool, ip);


            // Every card archetype listed in the Deck attribute is created directly in Hand;
            // duplicates in the list create duplicate cards.
            foreach(ArchetypeID card in playerArchetype.GetAttributeValue<List<ArchetypeID>>(IronAttributes.Deck, new List<ArchetypeID>()))
            {
                m.Archetypes.CreateEntity(card, this.Match, this, Hand);
            }

            // Feast For Crows setup: the house objective goes into ObjectivesHand, and five cards
            // are moved from the shared objective deck into ScoredObjectives, from which
            // GetAFFCInitialSelection later asks for three to be chosen.
            if (initData.FeastForCrows)
            {
                // Assumes the archetype defines HouseObjective when Feast For Crows is on;
                // GetAttribute(...).Value is used without a default.
                ArchetypeID houseObjective = playerArchetype.GetAttribute<ArchetypeID>(IronAttributes.HouseObjective).Value;
                m.Archetypes.CreateEntity(houseObjective, this.Match, this, ObjectivesHand);

                for (int i = 0; i < 5; i++)
                {
                    ip.ObjectiveDeck.ChildAt(i).MoveTo(ScoredObjectives);
                }
            }

            //create starting units
            List<ArchetypeID> startingGarr = playerArchetype.GetAttribute<List<ArchetypeID>>(IronAttributes.GarrisonID).Value;
            // Only the first garrison in the list marks its node as this house's home area, so the
            // list order in the archetype decides the home area; later garrisons are placed
            // without that mark.
            bool foundHome = false;
            foreach (var id in startingGarr)
            {
                Archetype garrArch = m.Archetypes.Get(id);
                // A garrison archetype without an Index attribute falls back to BayOfIce.
                IronNodeIndex idx = garrArch.GetAttributeValue<IronNodeIndex>(IronAttributes.Index, IronNodeIndex.BayOfIce);

                Entity node = ip.GetMapNodeWithIndex(idx);

                if (!foundHome)
                {
                    node.Has(IronAttributes.HomeArea, house);
                    foundHome = true;
                }

                // The garrison is created as a child of the map node, tagged with this house and
                // given the strength from its archetype (0 if absent).
                ObjectAttributes castle = (ObjectAttributes)m.Archetypes.CreateEntity(id, this.Match, this, node);
                castle.Has<FamilyHouses?>(IronAttributes.House, house);
                castle.Has(IronAttributes.Strength, garrArch.GetAttributeValue<int>(IronAttributes.Strength, 0));
            }

            // Counts controlled nodes whose type is Land, so seas and ports are excluded; because
            // the home area was just marked, an uncontested home counts even with no piece on it.
            int landNodeCount = GetControlledNodes().Count(area => area.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Land); //count only land areas
            Has(IronAttributes.TotalLandAreaControlled, landNodeCount);
        }

        /// <summary>
        /// Rebuilds a player from serialized data; zone fields and aiProfile are not assigned by
        /// this constructor body.
        /// </summary>
        public IronPlayer(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        /// <summary>
        /// Builds the save record for this player; ScreenName falls back to "???" when the Name
        /// attribute is missing or null.
        /// </summary>
        public PlayerInfoSaveData GetPlayerInfoSaveData()
        {
            return new PlayerInfoSaveData
            {
                AccountID = AccountID,
                ScreenName = GetAttributeValue<LocalizableText>(TCAttributes.Name, null)?.ToString() ?? "???",
                IsHuman = !IsAI,
                AILevel = GetAttributeValue<int>(IronAttributes.AILevel, 0)
            };
        }

        /// <summary>
        /// Online humans are identified by account ID, offline humans by a fixed label, and AI
        /// players by "ai_" plus the difficulty word from getDifficulty, for example "ai_hard".
        /// </summary>
        public string AnalyticsName(bool isOnline)
        {
            if (isOnline && !IsAI) { return $"{AccountID}"; }
            else if (!isOnline && !IsAI) { return $"local_player"; }
            else return $"ai_{getDifficulty()}";
        }

        /// <summary>
        /// Maps the AILevel attribute to a word; any value other than Medium or Hard, including the
        /// default 0, yields "easy".
        /// </summary>
        private string getDifficulty()
        {
            int aiLevel = GetAttributeValue<int>(IronAttributes.AILevel, 0);
            switch (aiLevel)
            {
                case (int)IronAIPlayer.Types.Difficulty.Medium:
                    return "medium";
                case (int)IronAIPlayer.Types.Difficulty.Hard:
                    return "hard";
                default:
                    return "easy";
            }
        }

        private string getPersonality()
        {
            switch (aiProfile.Personality)
            {
                case global::IronCanis.networking.protobuf.IronAIPlayer.Types.Personality.Aggressive:
                    return "aggressive";
                case global::IronCanis.networking.protobuf.IronAIPlayer.Types.Personality.Balanced:
                    return "balanced";
                case global::IronCanis.networking.protobuf.IronAIPlayer.Types.Personality.Defensive:
                    return "defensive";
                default:
                    return "normal";
            }
        }

        /// <summary>
        /// Returns how many star orders this house may still place: its King's Court allowance
        /// minus star orders it already has on the board, or -1 when the house's court index lies
        /// outside the stored data. For example an allowance of 3 with one star order placed gives
        /// 2.
        /// </summary>
        public int GetStarsAvailable(FamilyHouses house)
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            List<int> kingsCourtData = ip.GetAttributeValue<List<int>>(IronAttributes.KingsCourtData, new List<int>());
            // The returned index selects this house's entry in KingsCourtData, which is an
            // allowance list ordered by court position.
            int kcIndex = ip.GetKingsCourtIndex(house); 

            // Every order of this house in play carrying HasStar counts against the allowance,
            // whichever area it sits in.
            int starOrderCount = ip.GetOrdersInPlay(house).Count(a => a.GetAttributeValue<bool>(IronAttributes.HasStar, false)); 
            if (kingsCourtData.Count > kcIndex)
            {
                return kingsCourtData[kcIndex] - starOrderCount;
            }
            return -1;
        }

        /// <summary>
        /// Lists orders from the pool that may be placed now. With checkStars, star orders are
        /// removed whenever GetStarsAvailable returns 0 or less, which includes its -1 result.
        /// Orders whose ArchID is in the playmat's FilteredOrders list are always removed.
        /// </summary>
        public List<Entity> GetValidPlayOrders(bool checkStars = true)
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = this.House();
            // Starts as the pool's own children list; the Where calls below build new lists, so
            // the pool is never modified here.
            var validOrders = OrderPool.Children;
            List<ArchetypeID> filteredCards = ip.GetAttributeValue<List<ArchetypeID>>(IronAttributes.FilteredOrders, new List<ArchetypeID>());

            if(checkStars)
            {
                int availableStars = GetStarsAvailable(house);
                if(availableStars <= 0)
                {
                    validOrders = validOrders.Where(ent => !ent.GetAttributeValue<bool>(IronAttributes.HasStar, false)).ToList();
                }
            }

            // An order with no ArchID attribute is compared as ArchetypeID.Empty, so it is removed
            // only if FilteredOrders contains Empty.
            return  validOrders.Where(ent => !filteredCards.Contains(ent.GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty))).ToList();
        }

        /// <summary>
        /// Builds the order-placement selection: each area that can still take an order maps to the
        /// step that picks an order from the pool, and each order this house already has in play
        /// maps to a step whose only target is the OrderPool, which returns that order. All empty
        /// areas share one TargetInformation instance, as do all placed orders.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetOrdersAssignments()
        {
            var ret = new Dictionary<EntityID, TargetInformation[]>();

            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = this.House();

            TargetInformation nextStepTI = GetOrdersToAssignTI();
            // Dictionary.Add throws on a repeated key, so each area and each placed order must
            // appear only once across both loops.
            foreach(Entity nodeToAssignTo in ip.GetNodesToPlaceOrders(house))
            {
                ret.Add(nodeToAssignTo.EntityID, new TargetInformation[] { nextStepTI });
            }

            TargetInformation replayShowStep = GetOrdersToReturnToHand();
            foreach (Entity order in ip.GetOrdersInPlay(house))
            {
                TargetInformation[] tis = new TargetInformation[] { replayShowStep };

                ret.Add(order.EntityID, tis);
            }

            return ret;
        }

        /// <summary>
        /// Vassal version of GetOrdersAssignments: new placements are offered only while the vassal
        /// has fewer than two orders in play, but already placed orders can still be taken back at
        /// any time.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetVassalOrdersAssignments()
        {
            var ret = new Dictionary<EntityID, TargetInformation[]>();

            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            var house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

            // Enumerated twice below, once by Count and once by the loop, so the playmat query
            // runs again for the second pass.
            var ordersInPlay = ip.GetOrdersInPlay(house);

            if (ordersInPlay.Count() < 2)
            {
                TargetInformation nextStepTI = GetOrdersToAssignTI();
                foreach (Entity nodeToAssignTo in ip.GetNodesToPlaceOrders(house))
                {
                    ret.Add(nodeToAssignTo.EntityID, new TargetInformation[] { nextStepTI });
                }
            }
            TargetInformation replayShowStep = GetOrdersToReturnToHand();
            foreach (Entity order in ordersInPlay)
            {
                TargetInformation[] tis = new TargetInformation[] { replayShowStep };

                ret.Add(order.EntityID, tis);
            }

            return ret;
        }

        /// <summary>
        /// Builds the pick-an-order step used for every empty area. ValidTargets respects the star
        /// limit and filtered orders. The reveal map shows pool orders, placed orders and the
        /// target areas. Forced is set only when there is both an order to place and an area to
        /// place it in, and the prompt switches to the no-orders text when the valid list is empty.
        /// </summary>
        private TargetInformation GetOrdersToAssignTI()
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = this.House();

            List<Entity> validOrders = GetValidPlayOrders();

            // ToDictionary throws on duplicate IDs, so an order must not be both in the pool and
            // in play, and no target area may share an ID with an order.
            var revealedOrders = OrderPool.Children.Concat(ip.GetOrdersInPlay(house));

            var transferEntity = ip.GetNodesToPlaceOrders(house).ToList();

            EntityListTargetInformation nextStepTarget = new RevealEntityListTargetInformation
            {
                ValidTargets = validOrders.Select(a => a.EntityID).ToArray(),
                RevealEntities = revealedOrders.Concat(transferEntity).ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                NumberToSelect = 1,
                MinimumToSelect = 1,
                Forced = validOrders.Any() && transferEntity.Any(),
                TargetPrompt = new LocalizableTextVariables(validOrders.Any() ? "IronCanis.match.actions.GetOrdersAssignments" : "IronCanis.match.action.NoOrdersAvailable")
            };
            return nextStepTarget;
        }

        /// <summary>
        /// Builds the step whose single valid target is the OrderPool entity; picking it sends a
        /// placed order back to the pool.
        /// </summary>
        private TargetInformation GetOrdersToReturnToHand()
        {
            EntityID[] valids = new EntityID[] {OrderPool.EntityID};

            TargetInformation replayShowStep = new EntityListTargetInformation
            {
                ValidTargets = valids,
                NumberToSelect = 1,
                MinimumToSelect = 1
            };
            return replayShowStep;
        }

        /// <summary>
        /// Builds the Messenger Raven swap choices: each area holding one of this house's orders
        /// maps to a step offering orders from the pool to replace it. Keys are the order's parent
        /// area, so two orders in one area would make Add throw.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetRavenChoices()
        {
            var ret = new Dictionary<EntityID, TargetInformation[]>();
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

            var revealedOrders = OrderPool.Children.Concat(ip.GetOrdersInPlay(house));

            // Used for orders without a star: GetValidPlayOrders applies the star limit, so a star
            // order is offered only while stars remain.
            EntityListTargetInformation revealValid = new RevealEntityListTargetInformation
            {
                ValidTargets = GetValidPlayOrders().Select(a => a.EntityID).ToArray(),
                RevealEntities = revealedOrders.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                NumberToSelect = 1,
                MinimumToSelect = 1
            };

            // Used when the order being replaced carries a star: the star limit is skipped because
            // GetStarsAvailable still counts that placed star order, so swapping it for another
            // star order keeps the total unchanged.
            EntityListTargetInformation replayShow = new RevealEntityListTargetInformation
            {
                ValidTargets = GetValidPlayOrders(false).Select(a => a.EntityID).ToArray(),
                RevealEntities = revealedOrders.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                NumberToSelect = 1,
                MinimumToSelect = 1
            };

            foreach (Entity order in ip.GetOrdersInPlay(house))
            {
                if (order.GetAttributeValue<bool>(IronAttributes.HasStar, false))
                {
                    ret.Add(order.Parent.EntityID, new TargetInformation[] { replayShow });
                }
                else
                {
                    ret.Add(order.Parent.EntityID, new TargetInformation[] { revealValid });
                }
            }
            return ret;
        }

        /// <summary>
        /// For each raid order builds a step selecting an area whose enemy order may be raided;
        /// results are keyed by the raid order's area. Selectable IDs are the parent areas of the
        /// target orders, not the orders themselves.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetValidTargetInfosForRaiding(IEnumerable<Entity> raidOrders)
        {
            FamilyHouses house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            IronMatch m = (IronMatch)Match;
            Dictionary<EntityID, TargetInformation[]> infos = new Dictionary<EntityID, TargetInformation[]>();
            foreach (Entity order in raidOrders)
            {
                Entity node = order.Parent;
                List<EntityID> validRegions = node.GetAttributeValue<List<EntityID>>(TCAttributes.NeighborEntities, new List<EntityID>());

                // A raid order sitting in a port may only reach the sea the port faces: the port's
                // parent land gives PortSeaDirection, that archetype's Index locates the sea node,
                // and the neighbor list is replaced by that single node.
                if (node.IronType() == IronTypes.Port)
                {
                    node = node.Parent;

                    ArchetypeID archID = node.PortSeaDirection();

                    Archetype searchArch = m.Archetypes.Get(archID);

                    validRegions = ip.GetMapNodeWithIndex(searchArch.GetAttributeValue<IronNodeIndex>(IronAttributes.Index, IronNodeIndex.None)).EntityID.Only().ToList();
                }

                IEnumerable<Entity> validRegionEntities = validRegions.Select(id => Match.Entities[id]); //get the entities of all the valid regions

                List<Entity> manualTargetList = new List<Entity>();

                // Descendants reaches orders at any depth under a neighboring region, including
                // orders placed in ports inside it. Each must belong to another house, be an
                // Order, and pass the playmat's sourceCanRaidTarget check between the two areas.
                foreach (Entity region in validRegionEntities)
                {
                    foreach (Entity descendant in region.Descendents)
                    {
                        var isOtherHouse = descendant.House() != house;
                        var IsOrder = descendant.IronType() == IronTypes.Order;

                        if (isOtherHouse && IsOrder && ip.sourceCanRaidTarget(order.Parent, descendant.Parent))
                        {
                            manualTargetList.Add(descendant);
                        }
                    }
                }

                // Which order types may be raided depends on the raid order: a plain raid hits
                // Raid, Support and ConsolidatePower; a star raid adds Defense; a star raid
                // flagged SpecialRaidOrder also adds March.
                List<OrderTypes> validList = new List<OrderTypes>();
                if (order.HasStar())
                {
                    if (order.GetAttributeValue<bool>(IronAttributes.SpecialRaidOrder, false))
                    {
                        validList = new List<OrderTypes> { OrderTypes.Raid, OrderTypes.Defense, OrderTypes.Support, OrderTypes.ConsolidatePower, OrderTypes.March };
                    }
                    else
                    {
                        validList = new List<OrderTypes> { OrderTypes.Raid, OrderTypes.Defense, OrderTypes.Support, OrderTypes.ConsolidatePower };
                    }
                }
                else
                {
                    validList = new List<OrderTypes> { OrderTypes.Raid, OrderTypes.Support, OrderTypes.ConsolidatePower };
                }

                // A target passes when any of its order types is in validList, and, for a vassal,
                // when it is not owned by the vassal's commander, and, for a player commanding
                // vassals, when it is not owned by any commanded vassal.
                EntityID[] validIDs = manualTargetList.Where(target => target.GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>())
                                                                                                .Exists(oType => validList.Contains(oType)) &&
                                                                                            (this.IsVassal() ? target.OwningPlayer.AccountID != GetVassalCommander().AccountID : true) &&
                                                                                            (GetAttributeValue<List<AccountID>>(IronAttributes.CommandsVassals, new List<AccountID>()).Any() ? !GetAttributeValue<List<AccountID>>(IronAttributes.CommandsVassals, new List<AccountID>()).Contains(target.OwningPlayer.AccountID) : true))
                                                 .Select(a => a.Parent)
                                                 .Select(a => a.EntityID)
                                                 .ToArray();

                // The whole valid list is also sent as the InsufficientStrength hint set.
                EntityListTargetInformation nextStepTarget = new EntityListTargetInformation
                {
                    ValidTargets = validIDs,
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.GetValidTargetInfosForRaiding"),
                    HintTargetMap = new Dictionary<Networking.selection.TargetStrength, EntityID[]> { { TargetStrength.InsufficientStrength, validIDs } }
                };

                TargetInformation[] tis = new TargetInformation[] { nextStepTarget };

                infos.Add(order.Parent.EntityID, tis);
            }
            return infos;
        }

        /// <summary>
        /// Builds the march choices for one march order. Non-routed marching units are grouped by
        /// their current area; for every non-empty subset of a group one MoveKey lists the areas
        /// those units may move to. Afterwards one key per other march order of this house lets
        /// play pass to it, and a final key targets the playmat's CancelEntity to stop marching.
        /// </summary>
        public List<MoveKey> GetMoveSelectionRequirements(MarchInfo marchInfo)
        {
            List<MoveKey> ret = new List<MoveKey>();
            
            FamilyHouses house = this.House();

            IronMatch m = (IronMatch)Match;
            IronPlaymat ip = m.IronPlaymat;

            // Routed units never appear in any subset, so they cannot be moved by this march.
            var differentMarchSets = from ent in marchInfo.entities.ToList().Where(ent => !ent.Routed())
                                     group ent by ent.Parent into grp
                                     select new { parent = grp.Key, areAllies = grp };

            // Strength of the march order token, added to the combat total when a neutral force
            // blocks an area.
            int strengthLeft = marchInfo.orderToken.Strength();
            // Houses of the vassals this player commands, excluding itself; areas they own are
            // removed from the choices below.
            FamilyHouses[] commandVassalHouses = this.CommandsVassals().Where(a => a != AccountID).Select(a => Match.GetPlayerEntity(a).House()).ToArray();

            // commandingVassal is true when this player is itself a vassal; vassalCommander is its
            // commander, or this player when not a vassal (see GetVassalCommander).
            var commandingVassal = this.IsVassal();
            var vassalCommander = GetVassalCommander();
            var vassalCommandingVassal = vassalCommander.House();
            FamilyHouses[] vassalsCommandingVassal = vassalCommander.CommandsVassals().Where(a => a != AccountID).Select(a => Match.GetPlayerEntity(a).House()).ToArray();

            foreach (var setPos in differentMarchSets) //move things for each march
            {
                var nodesInChunk = setPos.areAllies;

                var parentArea = setPos.parent;
                var neighborIDs = parentArea.NeighborEntityIDs();

                if (parentArea.IronType() == IronTypes.Port)
                {
                    //calculate which direction sea it is going towards
                    ArchetypeID archID = parentArea.Parent.PortSeaDirection(); //sea area to archetype, send towards archetype to find map
                    Archetype searchArch = m.Archetypes.Get(archID);

                    neighborIDs = ip.GetMapNodeWithIndex(searchArch.GetAttributeValue<IronNodeIndex>(IronAttributes.Index, IronNodeIndex.None)).EntityID.Only().ToList(); //this will get the map region on the neighbors list
                }

                Entity[] neighborEntities = neighborIDs.Select(id => Match.Entities[id]).ToArray();

                // Combinations yields every subset of the group's IDs; the empty subset is
                // dropped. A group of three units therefore produces seven keys, and the count
                // doubles with each added unit.
                foreach (HashSet<EntityID> unitIdsToMove in ListUtil.Combinations(new HashSet<EntityID>(nodesInChunk.Select(ent => ent.EntityID))).Where(grp => grp.Any())) //get all the ways to break the parent list down
                {
                    Entity parentEntity = setPos.parent;

                    List<Entity> unitsToMove = (from id in unitIdsToMove
                                                      let ent = Match.Entities[id]
                                                      select ent).ToList();

                    // The first unit stands in for the whole subset when deciding ship or land
                    // movement, so a subset is treated as ships when its first member is a ship.
                    Entity firstAllied = unitsToMove.FirstOrDefault();

                    int numMoving = unitsToMove.Count;
                    List<Entity> validMoveLocations = new List<Entity>();
                    List<EntityID> invalidSupplyAreas = new List<EntityID>();
                    // Units already moved away from the order's area may only go back to it; that
                    // return is not supply checked here.
                    if (parentEntity != marchInfo.orderToken.Parent) { validMoveLocations.Add(marchInfo.orderToken.Parent); } //move back to where you were from

                    else if (firstAllied.IronType() == IronTypes.Ship)
                    {
                        // Ships may enter neighboring seas, and neighboring ports unless this
                        // player is a vassal; destinations failing MovingSupplyCheck become red
                        // supply hints instead.
                        foreach (var loc in neighborEntities)
                        {
                            var locationType = loc.IronType();
                            if (MovingSupplyCheck(loc, parentEntity, house, numMoving))
                            {
                                if (locationType == IronTypes.Sea || (locationType == IronTypes.Port && !commandingVassal)) //ships can't move to land, they need to go through ports
                                {
                                    validMoveLocations.Add(loc);
                                }
                                
                            }
                            else
                            {
                                if (locationType == IronTypes.Sea || (locationType == IronTypes.Port && !commandingVassal))
                                {
                                    invalidSupplyAreas.Add(loc.EntityID); //for red hints
                                }
                            }

                            // A neighboring land area with a port adds that port as a destination
                            // only if the port faces the sea the ships are in, the land is
                            // friendly owned, the port would hold at most three friendly war
                            // pieces after the move, and this player is not a vassal.
                            if (locationType == IronTypes.Land && loc.HasPort()) //land area with a port can be moved to by ships
                            {
                                IronMapNode neighborMap = (IronMapNode)loc;
                                bool isValid = MovingSupplyCheck(neighborMap.Port, parentEntity, house, numMoving);
                                bool isCorrectDirection = loc.PortSeaDirection() == parentEntity.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
                                bool isFriendlyPort = ip.FriendlyOwned(house, loc);

                                if (!isValid)
                                {
                                    invalidSupplyAreas.Add(neighborMap.Port.EntityID);
                                }
                                else
                                {
                                    if (ip.FriendlyWarPieces(ourHouse, neighborMap.Port).Count() + numMoving <= 3 && isCorrectDirection && isFriendlyPort && !commandingVassal)
                                    {
                                        validMoveLocations.Add(neighborMap.Port);
                                    }
                                }
                            }
                        }
                    }
                    else //everyone else can only move to land
                    {
                        // Land units use the playmat's land movement list from the order's area,
                        // then destinations failing the supply check are split off as hints and
                        // removed.
                        validMoveLocations.AddRange(ip.GetLandToMoveTo(marchInfo.orderToken.Parent, neighborEntities, ourHouse));

                        invalidSupplyAreas = validMoveLocations.Where(node => !MovingSupplyCheck(node, parentEntity, house, numMoving)).Select(a => a.EntityID).ToList(); //store validMoveLocations before filtering for combat check
                        validMoveLocations = validMoveLocations.Where(loc => !invalidSupplyAreas.Contains(loc.EntityID)).ToList();
                    }

                    List<Entity> VisualValidMoveLocations = new List<Entity>();
                    foreach (var node in validMoveLocations)
                    {
                        // Once combat has started in this march, an area is kept only if it has no
                        // enemy war pieces and no neutral force, or if it already has friendly war
                        // pieces.
                        bool moveToLocationsCanBeCombat = true;
                        if (marchInfo.CombatStarted())
                        {
                            bool hasNeutralCombatHere = ip.EnemyWarPieceExists(house, node);
                            bool hasNobodyInTheWay = ip.GetNeutralForce(node) == null;
                            bool hasAlliesHere = ip.FriendlyWarPieceExists(house, node);

                            moveToLocationsCanBeCombat = !hasNeutralCombatHere && hasNobodyInTheWay || hasAlliesHere;
                        }

                        bool moveFromLocationsCanBeSupplyChecked = true;
                        {
                            if (commandingVassal)
                            {
                                // A vassal may not move into areas owned by its commander's house
                                // or by the other vassals that commander controls.
                                moveFromLocationsCanBeSupplyChecked = !vassalsCommandingVassal.Append(vassalCommandingVassal).Any(cHouse => ip.FriendlyOwned(cHouse, node));
                            }
                        }

                        bool moveToLocationsCanBeSupplyChecked = !commandVassalHouses.Any(cHouse => ip.FriendlyOwned(cHouse, node));
                        bool moveToLocationsCanBeNeutralChecked = true;

                        Entity neutralForce = ip.GetNeutralForce(node);
                        // An area holding a neutral force is reachable only when the force's
                        // strength is non-zero and at most the marching side's total: attack power
                        // at the order's area, order strength, attack power already at the target
                        // area and support from neighbors. For example a force of strength 5
                        // against 2 + 1 + 0 + 2 is allowed, against 2 + 1 + 0 + 1 it is not.
                        if (neutralForce != null)
                        {
                            
                            bool hasCastleOrStronghold = ip.HasCastleOrStronghold(node);
                            var addedSupportFromKnight = ip.GetAttackPowerForNode(house, node, attackDefense: 0, siegeEngineValid: hasCastleOrStronghold);
                            var addedSupportFromSupport = GetPotentialSupportForLocation(node);
                            var moveToLocationStrength = neutralForce.GetAttributeValue<int>(IronAttributes.Strength, -1);
                            int myCombatStrength = ip.GetAttackPowerForNode(house, marchInfo.orderToken.Parent, attackDefense: 0, siegeEngineValid: hasCastleOrStronghold) //totalCombatStrength
                                                   + strengthLeft
                                                   + addedSupportFromKnight
                                                   + addedSupportFromSupport;
                            moveToLocationsCanBeNeutralChecked = moveToLocationStrength <= myCombatStrength && moveToLocationStrength != 0; 
                        }

                        // Areas flagged LockedArea are never offered as destinations.
                        bool canBeUnlocked = !node.GetAttributeValue<bool>(IronAttributes.LockedArea, false); //mustered units can't move

                        if (moveToLocationsCanBeCombat && moveFromLocationsCanBeSupplyChecked && moveToLocationsCanBeSupplyChecked && moveToLocationsCanBeNeutralChecked && canBeUnlocked)
                        {
                            VisualValidMoveLocations.Add(node);
                        }
                    }

                    //pack up components for send
                    var hintInfo = VisualValidMoveLocations.ToDictionary(a => a.EntityID, location => 
                    {
                        // Each shown destination gets a hint: Red when it has defense strength
                        // above 0 or enemy war pieces, Blue otherwise, with the defense value
                        // attached.
                        int defenseStr = ip.GetDefenseValueForNode(house, location);
                        var enemies = ip.EnemyWarPieces(house, location);
                        string hintType = "Blue";
                        if(defenseStr > 0 || enemies.Any())
                        {
                            hintType = "Red";
                        }
                   
                        return new VisualCombatInfo { hintType = hintType, strength = defenseStr };
                    });
                    IronCombatTargetInformation orderTargets = new IronCombatTargetInformation
                    {
                        ValidTargets = VisualValidMoveLocations.Select(a => a.EntityID).ToArray(),
                        NumberToSelect = 1,
                        MinimumToSelect = 1,
                        TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.GetMoveUnitsChoices"),
                        combatMap = hintInfo,
                        HintTargetMap = new Dictionary<Networking.selection.TargetStrength, EntityID[]> { { TargetStrength.InsufficientSupply, invalidSupplyAreas.ToArray() } }
                    };

                    var moveKey = new MoveKey
                    {
                        entityIds = unitsToMove.Select(a => a.EntityID).ToArray(),
                        targetInfo = orderTargets
                    };

                    ret.Add(moveKey);
                }
            }

            var marchOrder = marchInfo.orderToken;
            // Other march orders of this house each get a key whose only target is that order,
            // letting the player move on to it.
            var ordersToPass = ip.GetOrdersInPlay(house, OrderTypes.March).Where(order => order.EntityID != marchOrder.EntityID);
            foreach (var order in ordersToPass)
            {
                var toPassEntityInfo = new EntityListTargetInformation
                {
                    ValidTargets = order.EntityID.Only().ToArray(),
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.GetMoveUnitsChoices"),
                    OverrideKind = "MarchResolutionAutopick"
                };

                var moveOn = new MoveKey
                {
                    entityIds = order.EntityID.Only().ToArray(),
                    targetInfo = toPassEntityInfo
                };
                ret.Add(moveOn);
            }

            var passKing = new EntityListTargetInformation
            {
                ValidTargets = ip.CancelEntity.EntityID.Only().ToArray(),
                NumberToSelect = 1,
                MinimumToSelect = 1,
                TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.GetMoveUnitsChoices"),
                OverrideKind = "MarchResolutionAutopick"
            };
            var pass = new MoveKey
            {
                entityIds = ip.CancelEntity.EntityID.Only().ToArray(),
                targetInfo = passKing
            };
            ret.Add(pass);
            
            return ret;
        }

        /// <summary>
        /// Returns the message explaining why the current march state cannot be confirmed, or null
        /// when it can. Checks run in order and the first failure wins: a neutral force stronger
        /// than the total at an area units now occupy, a port holding more than three friendly war
        /// pieces, then any supply violation in the starting region or a current unit location.
        /// </summary>
        public LocalizableText GetCurrentMoveInvalidText(MarchInfo marchInfo)
        {
            
            FamilyHouses house = this.House();
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            // Distinct current areas of the marching units; the query is re-evaluated by each loop
            // below.
            var differentMarchSets = marchInfo.entities.Select(a => a.Parent).Distinct();

            int strengthLeft = marchInfo.orderToken.Strength();

            foreach(Entity node in differentMarchSets)
            {
                Entity neutralForce = ip.GetNeutralForce(node);
                if (neutralForce != null)
                {
                    // Siege engines always count here, whatever the area, unlike the move filter
                    // in GetMoveSelectionRequirements which counts them only at fortified areas.
                    int ownStr = ip.GetAttackPowerForNode(house, node, attackDefense: 0, siegeEngineValid: true);
                    int supportStr = GetPotentialSupportForLocation(node);

                    int moveToLocationStrength = neutralForce.GetAttributeValue<int>(IronAttributes.Strength, -1);
                    int moveFromTotalCombatStrength = ownStr
                                           + supportStr
                                           + strengthLeft;

                    if(moveToLocationStrength > moveFromTotalCombatStrength)
                    {
                        var areaParams = new TextVariables().WithObject("[area]", node.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
                        return new LocalizableTextVariables("IronCanis.match.actions.MarchResolution.InsufficientStrength", areaParams);
                    }
                }
            }

            foreach (Entity node in differentMarchSets) //ports can only have 3 armies in them
            {
                if (node.IronType() == IronTypes.Port && ip.FriendlyWarPieces(ourHouse, node).Count() > 3)
                {
                    return new LocalizableTextVariables("IronCanis.match.actions.MarchResolution.PortsAboveMax");
                }
            }

            // Supply violations are reported only when they involve the march's starting region or
            // areas its units now occupy, so violations elsewhere on the map do not block this
            // march.
            IEnumerable<Entity> ourCurrentMovedLocations = marchInfo.startingRegion.Only().Concat(marchInfo.entities.Select(node => node.Parent).Distinct());
            IEnumerable<Entity> supplyViolations = GetSupplyViolations().Where(ent => ourCurrentMovedLocations.Contains(ent));

            if (supplyViolations.Any())
            {
                var areaParams = new TextVariables().WithObject("[area]", supplyViolations.First().GetAttribute<LocalizableText>(TCAttributes.Name).Value);
                return new LocalizableTextVariables("IronCanis.match.actions.MarchResolution.InvalidSupplyAt", areaParams);
            }

            return null;
        }

        /// <summary>
        /// Sums support that neighboring areas could give to a fight at the location. For each
        /// neighbor holding an order whose types include Support, it adds that order house's attack
        /// power at the neighbor plus the order's own strength. Neighbors without an order add
        /// nothing, so an isolated location returns 0.
        /// </summary>
        public int GetPotentialSupportForLocation(Entity location, int attackDefense = 0)
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            int extraStrength = 0;

            List<EntityID> validRegions = location.GetAttributeValue<List<EntityID>>(TCAttributes.NeighborEntities, new List<EntityID>());
            foreach (EntityID id in validRegions)
            {
                var ent = Match.Entities[id];

                // GetPossiblePiece returns one order piece in the neighbor or null; only that one
                // order is examined.
                Entity possSupport = ip.GetPossiblePiece(IronTypes.Order, ent);
                if (possSupport != null && possSupport.GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.Support))
                {
                    FamilyHouses family = possSupport.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
                    
                    int boost = possSupport.GetAttributeValue<int>(IronAttributes.Strength, 0);

                    // Siege engines count only when attackDefense is 0 and the location has a
                    // castle or stronghold.
                    bool isFortified = attackDefense == 0 && ip.HasCastleOrStronghold(location);

                    extraStrength += ip.GetAttackPowerForNode(family, ent, attackDefense, isFortified, false) + boost;
                }
                
            }

            return extraStrength;
        }

        /// <summary>
        /// Tests whether moving numToMove units from parent into node keeps supply valid. The other
        /// armies of node are listed; the first one whose size equals the whole stack at parent is
        /// reduced by the moving count, to stand in for the origin after the move. Sizes of 1 or
        /// less are dropped, then OneSupplyValidity adds numToMove to the destination's current
        /// size. For example moving 2 of a stack of 3 leaves 1 behind, which no longer counts as an
        /// army.
        /// </summary>
        private bool MovingSupplyCheck(Entity node, Entity parent, FamilyHouses house, int numToMove)
        {
            // Counts all friendly war pieces at the origin, not only the ones being moved.
            int armyStackLength = this.IronMatch.IronPlaymat.FriendlyWarPieces(house, parent).Count();

            int[] armySizes = GetOtherArmySizes(node).ToArray();
            for (int i = 0; i < armySizes.Length; i++)
            {
                if (armySizes[i] == armyStackLength)
                {
                    armySizes[i] = armyStackLength - numToMove;
                    break;
                }
            }

            armySizes = armySizes.Where(army => army > 1).ToArray();

            return OneSupplyValidity(node, armySizes.ToList(), numToMove);
        }

        /// <summary>
        /// Lists areas the losing side of a combat may retreat to. Land combat starts from adjacent
        /// land plus land reachable through adjacent seas holding this house's war pieces; sea
        /// combat starts from all neighbors. Each candidate must match the combat terrain, hold no
        /// enemy piece, not be another house's home area unless this house has a piece there, not
        /// be the attacker's origin (unless the attacker is retreating), not be the combat area,
        /// pass supply, have no neutral force and not be locked. Sea combat then adds eligible
        /// adjacent ports.
        /// </summary>
        public List<Entity> GetChoicesForRetreat(Entity combatZone, bool filterInvalidSupplyRegions = true, bool attackerIsRetreating = false)
        {
            FamilyHouses house = this.House();
            IronPlaymat ip = this.IronMatch.IronPlaymat;
            // Assumes combat info is set on the playmat; GetAttribute(...).Value is used without a
            // default.
            CombatInfo combatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            var isVassal = this.IsVassal();

            Entity[] neighbors = combatZone.NeighborEntities().ToArray();
            IronTypes combatTerrain = combatZone.IronType();

            // For land combat the start list holds only land neighbors; for sea combat land
            // neighbors are included here but removed by the same-terrain test below.
            var validMoveLocations = (combatTerrain == IronTypes.Land) ? neighbors.Where(node => node.IronType() == IronTypes.Land).ToList() : neighbors.ToList();
            if(combatTerrain == IronTypes.Land)
            {
                var adjacentFriendlySeas = neighbors.Where(node => node.IronType() == IronTypes.Sea &&
                                                                 ip.FriendlyWarPieceExists(house, node));

                foreach (var friendlySea in adjacentFriendlySeas)
                {
                    var adjacentLand = ip.GetLandRegionsOffOfOwnedWater(ourHouse, new List<Entity>(), friendlySea);
                    validMoveLocations = validMoveLocations.Concat(adjacentLand).ToList();
                }
            }

            // Distinct removes land reached both directly and through a sea before filtering.
            validMoveLocations = validMoveLocations.Distinct().Where(node => { 
                var friendlyHere = ip.FriendlyPieceExists(house, node);
                var enemyHere = ip.EnemyPieceExists(house, node);
                var homeArea = node.HomeArea();
                var isEnemyHomeArea = homeArea != FamilyHouses.None && homeArea != ourHouse;
                var hasNeutralForce = ip.GetNeutralForce(node) != null;

                // Compares the candidate to the area the attacker came from; when
                // attackerIsRetreating is true this test is ignored.
                var retreatingFromLocation = !(combatInfo.GetAttackingFromLocationEntity(Match) == node);
                var retreatingToSelfChosen = !(combatZone == node);
                var isSameTerrain = (combatTerrain == node.IronType());
                var isNotInLockedArea = !node.GetAttributeValue<bool>(IronAttributes.LockedArea, false);

                var validSupply = true;
                var myArmySize = ip.FriendlyWarPieces(house, node).Count();
                // With filtering on and friendly war pieces already at the candidate, the
                // retreating army merges with them: the combat area's army plus the candidate's
                // army is tested against the other armies of the player.
                if (filterInvalidSupplyRegions && myArmySize > 0)
                {
                    var armySizes = GetOtherArmySizes(combatZone).ToArray();
                    for (int i = 0; i < armySizes.Length; i++)
                    {
                        if (armySizes[i] == myArmySize) //zero out only one of the equal area values so that the current area isn't counted twice
                        {
                            armySizes[i] = 0;
                            break;
                        }
                    }
                    armySizes = armySizes.Where(a => a > 0).ToArray();

                    int currentArea = ip.FriendlyWarPieces(house, combatZone).Count();

                    int supplyOfPlayer = GetAttributeValue<int>(IronAttributes.Supply, 0);

                    // The combat area's army size is appended as currentArea + myArmySize, the
                    // size of the merged army after retreat.
                    validSupply = validSupplyCheck(armySizes.Append(currentArea + myArmySize).ToList(), supplyOfPlayer);
                }

                // With filtering off, every candidate is still tested, but only as the candidate's
                // army plus one; candidates with no friendly pieces then test as a size of 1,
                // which validSupplyCheck ignores.
                if(!filterInvalidSupplyRegions)
                {
                    var armySizes = GetOtherArmySizes(combatZone).ToArray();
                    for (int i = 0; i < armySizes.Length; i++)
                    {
                        if (armySizes[i] == myArmySize) //zero out only one of the equal area values so that the current area isn't counted twice
                        {
                            armySizes[i] = 0;
                            break;
                        }
                    }
                    armySizes = armySizes.Where(a => a > 0).ToArray();

                    int supplyOfPlayer = GetAttributeValue<int>(IronAttributes.Supply, 0);

                    validSupply = validSupplyCheck(armySizes.Append(myArmySize + 1).ToList(), supplyOfPlayer);
                }
                // All conditions must hold; the enemy home area test lets a retreat into another
                // house's home only when this house already has a piece there.
                return isSameTerrain 
                        && !enemyHere 
                        && (!isEnemyHomeArea || friendlyHere) 
                        && (attackerIsRetreating || retreatingFromLocation) 
                        && retreatingToSelfChosen 
                        && validSupply 
                        && !hasNeutralForce 
                        && isNotInLockedArea;
            }).ToList();

            // Ships retreating from sea may enter a port of an adjacent land area when that port
            // faces the combat sea, the land is not enemy owned, this player is not a vassal and,
            // when the port already holds friendly war pieces, supply holds and the port would not
            // exceed three friendly war pieces.
            if(combatTerrain == IronTypes.Sea)
            {
                var ownedAdjacentPorts = neighbors.Where(node =>
                {
                    if (node.IronType() == IronTypes.Land && node.HasPort() && !isVassal)
                    {
                        IronMapNode neighborPortNode = (IronMapNode)node;
                        // PortSeaDirection of the land gives the archetype of the sea its port
                        // opens onto; it must equal the combat sea's ArchID.
                        bool isCorrectDirection = node.PortSeaDirection() == combatZone.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
                        bool isEnemyOwned = ip.EnemyOwned(house, node);
                        int combatZoneArmySize = ip.FriendlyWarPieces(house, combatZone).Count();
                        var myArmySize = ip.FriendlyWarPieces(house, neighborPortNode.Port).Count();
                        bool validSupply = true;
                        if (filterInvalidSupplyRegions && myArmySize > 0)
                        {
                            var armySizes = GetOtherArmySizes(combatZone).ToArray();
                            for (int i = 0; i < armySizes.Length; i++)
                            {
                                if (armySizes[i] == myArmySize) //zero out only one of the equal area values so that the current area isn't counted twice
                                {
                                    armySizes[i] = 0;
                                    break;
                                }
                            }
                            armySizes = armySizes.Where(a => a > 0).ToArray();

                            int supplyOfPlayer = GetAttributeValue<int>(IronAttributes.Supply, 0);

                            validSupply = validSupplyCheck(armySizes.Append(combatZoneArmySize + myArmySize).ToList(), supplyOfPlayer);
                            // Port cap: existing friendly war pieces in the port plus the
                            // retreating fleet must not exceed three.
                            validSupply = validSupply && !(ip.FriendlyWarPieces(ourHouse, neighborPortNode.Port).Count() + combatZoneArmySize > 3);
                        }
                        return isCorrectDirection && !isEnemyOwned && validSupply;
                    }
                    else
                    {
                        return false;
                    }
                }).Select(a => ((IronMapNode)a).Port);

                validMoveLocations.AddRange(ownedAdjacentPorts);

            }
            return validMoveLocations;
        }

        /// <summary>
        /// Builds the combat card choice, keyed by this player's own entity ID. Valid targets are
        /// cards in Hand, minus those whose ArchID equals archFilter when one is given; the reveal
        /// map shows those cards and the whole discard pile. Forced is always set, so with an empty
        /// hand the step has no valid targets.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetCombatCards(ArchetypeID archFilter = null)
        {
            var ret = new Dictionary<EntityID, TargetInformation[]>();
            var cardsInHand = Hand.Children;
            if(archFilter != null)
            {
                cardsInHand = cardsInHand.Where(a => a.GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty) != archFilter).ToList();
            }
            // Cards removed by archFilter are neither selectable nor revealed, since the reveal
            // map is built from the filtered hand plus Discard.
            var DiscardRevealed = cardsInHand.Concat(Discard.Children);
            var cardSelection = new RevealEntityListTargetInformation
            {
                ValidTargets = cardsInHand.Select(a => a.EntityID).ToArray(),
                RevealEntities = DiscardRevealed.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                NumberToSelect = 1,
                MinimumToSelect = 1,
                Forced = true,
                TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.CombatResolution.CardChoice")
            };
            var informationList = new TargetInformation[] { cardSelection };
            // Add throws if the dictionary already had this key, which cannot happen here because
            // it is new.
            ret.Add(EntityID, informationList);
            return ret;
        }

        /// <summary>
        /// Feast For Crows setup step: the player must choose exactly three of the cards in
        /// ScoredObjectives, keyed by the player's entity ID. In matches without Feast For Crows
        /// ScoredObjectives is null and an empty dictionary is returned.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetAFFCInitialSelection()
        {
            var ret = new Dictionary<EntityID, TargetInformation[]>();
            if(ScoredObjectives != null)
            {
                var scoredObjectives = ScoredObjectives.Children;
                var DiscardRevealed = scoredObjectives;
                var cardSelection = new RevealEntityListTargetInformation
                {
                    ValidTargets = scoredObjectives.Select(a => a.EntityID).ToArray(),
                    RevealEntities = DiscardRevealed.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                    NumberToSelect = 3,
                    MinimumToSelect = 3,
                    Forced = true,
                    TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.FeastForCrows.FeastForCrowsSetup")
                };
                var informationList = new TargetInformation[] { cardSelection };
                ret.Add(EntityID, informationList);
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Returns the prompt key together with the selection for scoring a private objective. The
        /// prompt uses the NoTargets variant when targets is empty. The reveal map shows the
        /// objectives hand except public objective cards. Without Feast For Crows the dictionary is
        /// empty but the prompt key is still returned.
        /// </summary>
        public (string, Dictionary<EntityID, TargetInformation[]>) GetAFFCScoringSelection(List<Entity> targets)
        {
            var choiceString = targets.Any() ? "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore" : "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore.NoTargets";
            var ret = new Dictionary<EntityID, TargetInformation[]>();
            if (ScoredObjectives != null)
            {
                // GetAttribute(...).Value assumes every card in the objectives hand has a
                // CardFrame attribute.
                var hand = ObjectivesHand.Children.Where(child => child.GetAttribute<CardFrames?>(IronAttributes.CardFrame).Value != CardFrames.PublicObjective);
                var DiscardRevealed = hand;
                var cardSelection = new RevealEntityListTargetInformation
                {
                    ValidTargets = targets.Select(a => a.EntityID).ToArray(),
                    RevealEntities = DiscardRevealed.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    Forced = true,
                    TargetPrompt = new LocalizableTextVariables(choiceString)
                };
                var informationList = new TargetInformation[] { cardSelection };
                ret.Add(EntityID, informationList);
                return (choiceString, ret);
            }
            return (choiceString, ret);
        }

        /// <summary>
        /// Lists muster points: one entry for each castle and two for each stronghold among
        /// controlled areas where CanMusterAt passes, so the same area may appear more than once.
        /// castlesOnly drops the stronghold entries. A vassal may muster only at its home area, and
        /// only if that area is controlled.
        /// </summary>
        public IEnumerable<Entity> GetLocationsToMuster(bool castlesOnly = false)
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;

            IEnumerable<Entity> controlledNodes = GetControlledNodes();

            List<Entity> valids = new List<Entity>();

            if (GetAttributeValue<bool>(IronAttributes.IsVassal, false))
            {
                // GetHomeArea throws when no map node is marked as this house's home, so a vassal
                // needs its home area set during init.
                Entity home = GetHomeArea();
                if (controlledNodes.Contains(home))
                {
                    bool canMusterHere = CanMusterAt(home);
                    if (ip.HasCastle(home) && canMusterHere)
                    {
                        valids.Add(home);
                    }
                    if (ip.HasStronghold(home) && !castlesOnly && canMusterHere)
                    {
                        valids.Add(home);
                        valids.Add(home);
                    }
                }
                return valids;
            }

            foreach (Entity node in controlledNodes)
            {
                bool canMusterHere = CanMusterAt(node);
                if (ip.HasCastle(node) && canMusterHere)
                {
                    valids.Add(node);
                }
                if (ip.HasStronghold(node) && !castlesOnly && canMusterHere)
                {
                    valids.Add(node);
                    valids.Add(node);
                }
            }

            return valids;
        }

        /// <summary>
        /// Returns the first map node whose HomeArea attribute equals this house; First throws
        /// InvalidOperationException when no node matches.
        /// </summary>
        public Entity GetHomeArea()
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

            return ip.Map.Children.First(node => node.GetAttributeValue<FamilyHouses>(IronAttributes.HomeArea, FamilyHouses.None) == house);
        }

        /// <summary>
        /// An area counts as controlled when this house has any piece in it, or when no enemy piece
        /// is there and it is this house's home area. The result is a lazy query, so each
        /// enumeration re-reads the current board.
        /// </summary>
        public IEnumerable<Entity> GetControlledNodes()
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

            return ip.Map.Children.Where(node =>
            {
                bool friendlyControl = ip.FriendlyPieceExists(house, node);
                bool enemyControl = ip.EnemyPieceExists(house, node);
                bool homeAreaOwn = node.GetAttributeValue<FamilyHouses>(IronAttributes.HomeArea, FamilyHouses.None) == house;
                return friendlyControl || (!enemyControl && homeAreaOwn);
            });
        }

        /// <summary>
        /// Collects the port of every map node whose port has at least one child belonging to this
        /// house; ports are not returned by GetControlledNodes, so supply code concatenates both.
        /// </summary>
        public IEnumerable<Entity> GetControlledPorts()
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = this.House();

            List<Entity> ports = new List<Entity>();
            foreach (Entity node in ip.Map.Children)
            {
                if(node.HasPort())
                {
                    var map = (IronMapNode)node;
                    if(map.Port.Children.Exists(child => child.House() == house))
                    {
                        ports.Add(map.Port);
                    }
                }
            }

            return ports;
        }

        /// <summary>
        /// Returns the areas breaking this house's supply limit, or an empty list. The supply level
        /// is capped at 6 and looked up in SupplyDefaultData; an unknown level reports no
        /// violations. First, any area larger than the largest allowed army is returned. Then, for
        /// each allowed size s, the number of areas with at least s war pieces must not exceed the
        /// number of allowed armies of size s or more.
        /// </summary>
        public IEnumerable<Entity> GetSupplyViolations()
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = this.House();
            int supplyLevel = Math.Min(GetAttributeValue<int>(IronAttributes.Supply, 0), 6);
            var ncPorts = GetControlledNodes().Concat(GetControlledPorts()).ToArray();
            if(IronConstants.SupplyDefaultData.TryGetValue(supplyLevel, out List<int> areaTestNumbers))
            {
                // Max throws on an empty list, so every supply entry in SupplyDefaultData needs at
                // least one size.
                var highestTestNumber = areaTestNumbers.Max();
                var areasAboveHighest = ncPorts.Where(node => ip.FriendlyWarPieces(house, node).Count() > highestTestNumber).ToArray();
                if (areasAboveHighest.Any())
                {
                    return areasAboveHighest;
                }

                // Example with allowed sizes {3, 2, 2}: for 3 at most one area may hold three or
                // more pieces; for 2 at most three areas may hold two or more. Two areas of three
                // pieces fail the first test and both are returned.
                foreach(int supplyCheck in areaTestNumbers)
                {
                    int maxAmountOfAreasAllowed = areaTestNumbers.Count(x => x >= supplyCheck);
                    var areas = ncPorts.Where(node => ip.FriendlyWarPieces(house, node).Count() >= supplyCheck).ToArray();
                    if(areas.Length > maxAmountOfAreasAllowed)
                    {
                        return areas;
                    }
                }
            }
            return new List<Entity>();
        }

        /// <summary>
        /// For each violating area builds a forced step to pick one of this house's war pieces
        /// there, keyed by the area; the OverrideKind tells the selection which kind of step this
        /// is.
        /// </summary>
        public Dictionary<EntityID, TargetInformation[]> GetReconcileChoices(IEnumerable<Entity> violatingNodes)
        {
            var ret = new Dictionary<EntityID, TargetInformation[]>();
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

            foreach (Entity node in violatingNodes)
            {
                var choices = ip.FriendlyWarPieces(house, node);

                EntityListTargetInformation outInfo = new EntityListTargetInformation
                {
                    ValidTargets = choices.Select(a => a.EntityID).ToArray(),
                    OverrideKind = "ReconcileAtLocation",
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.GetReconcileChoices"),
                    Forced = true
                };
                var infoList = new TargetInformation[] { outInfo };
                ret.Add(node.EntityID, infoList);
            }

            return ret;
        }

        /// <summary>
        /// Sizes of this house's armies elsewhere: every controlled area except examiningNode, plus
        /// every controlled port, counted in friendly war pieces and keeping only sizes above 1.
        /// Ports are not excluded, so passing a port as examiningNode still counts that port.
        /// </summary>
        public IEnumerable<int> GetOtherArmySizes(Entity examiningNode)
        {
            IronPlaymat ip = this.IronMatch.IronPlaymat;
            FamilyHouses house = this.House();

            var ControlledNodes = GetControlledNodes().Where(a => a.EntityID != examiningNode.EntityID);
            var ControlledPorts = GetControlledPorts();
            return ControlledNodes.Concat(ControlledPorts)
                                  .Select(node => ip.FriendlyWarPieces(house, node).Count())
                                  .Where(army => army > 1);
        }

        /// <summary>
        /// Checks a list of army sizes against the supply level. Sizes of 1 or less are ignored.
        /// Both the armies and the allowed sizes for min(level, 6) are sorted largest first; it
        /// fails when there are more armies than allowed slots, or when any army is larger than the
        /// slot of the same rank. For example allowed {3, 2, 2} accepts {3, 2} but rejects {3, 3}
        /// and {2, 2, 2, 2}. An unknown level always passes.
        /// </summary>
        public bool validSupplyCheck(List<int> argToTest, int supplyLevel)
        {
            var initalList = argToTest.Where(c => c > 1).ToList();  //army sizes, sorted
            if (IronConstants.SupplyDefaultData.TryGetValue(Math.Min(supplyLevel, 6), out List<int> suppliesValue))
            {
                List<int> sortedList = initalList.OrderByDescending(a => a).ToList();
                List<int> sortedSupplies = suppliesValue.OrderByDescending(a => a).ToList();
                if (sortedList.Count > sortedSupplies.Count) //false if there are less spots than there are actual areas
                {
                    return false;
                }

                for (int i = 0; i < sortedSupplies.Count; i++) //input sorted into a sorted list: if there is overfill anywhere, fail
                {
                    if(sortedList.Count > i)
                    {
                        if (sortedList[i] > sortedSupplies[i])
                        { return false; }
                    }
                }
            }
            
            // Also reached when the supply level has no entry in SupplyDefaultData.
            return true;
        }

        /// <summary>
        /// Returns true when any of three routes allows mustering at the location: footmen are
        /// there and a knight or siege engine remains in the pools to upgrade them; adding one unit
        /// here keeps supply valid; or a ship is available and some neighboring sea or this area's
        /// port has no enemy war pieces, keeps supply valid after adding a ship, and, for a port,
        /// holds fewer than three friendly war pieces.
        /// </summary>
        public bool CanMusterAt(Entity musterLocation)
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            FamilyHouses house = this.House();

            bool canMuster = false;

            //footmen need a weapon to muster
            if (ip.PieceExists(IronTypes.Footman, musterLocation))
            {
                canMuster = SiegeEnginePool.Children.Any() || KnightPool.Children.Any();
            }

            IEnumerable<int> armySizes = GetOtherArmySizes(musterLocation);
            int armySizeHere = ip.FriendlyWarPieces(house, musterLocation).Count();

            int ourSupplyLevel = GetAttributeValue<int>(IronAttributes.Supply, 0);
            // Treats the location as getting one more unit: its current army size plus one is
            // appended to the other army sizes.
            bool validSupply = validSupplyCheck(armySizes.Append(armySizeHere + 1).ToList(), ourSupplyLevel);

            //port check, ships may muster at ports with open slots
            bool canMusterAtPort = false;
            if (ShipPool.Children.Any()) //if player has ship to move to port
            {
                IEnumerable<Entity> neighboringSeas = musterLocation.GetAttributeValue<List<EntityID>>(TCAttributes.NeighborEntities, new List<EntityID>())
                                                                    .Select(a => Match.Entities[a]).Where(a => a.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea);                      //neighboring seas to the location being checked

                // A land area with a port also offers the port itself as a place to put a new
                // ship.
                if (musterLocation.GetAttributeValue<bool>(IronAttributes.HasPort, false))
                {
                    Entity port = ((IronMapNode)musterLocation).Port;
                    neighboringSeas = neighboringSeas.Append(port);
                }

                canMusterAtPort = neighboringSeas.ToList().Exists(seaRegion =>
                {
                    bool hasEnemyHere = ip.EnemyWarPieceExists(house, seaRegion);
                    var friendlyPieceCount = ip.FriendlyWarPieces(house, seaRegion).Count(); //supply check addition

                    //check if the size appended to the argument fits within the supply
                    IEnumerable<int> seaArmySizes = GetOtherArmySizes(seaRegion);
                    // A sea with no friendly war pieces adds nothing to the list, because a single
                    // new ship is not an army for supply.
                    if (friendlyPieceCount > 0)
                    {
                        seaArmySizes = seaArmySizes.Append(friendlyPieceCount + 1);
                    }
                    bool seaSupplyValid = validSupplyCheck(seaArmySizes.ToList(), ourSupplyLevel);

                    bool requiredPortRestrictionCheck = true;
                    if (seaRegion.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Port)
                    {
                        requiredPortRestrictionCheck = friendlyPieceCount < 3; //restriction is ship can move to valid port if they have under three friendly stuff
                    }

                    return !hasEnemyHere && seaSupplyValid && requiredPortRestrictionCheck;
                });
            }

            // The three results are combined with OR, so passing supply alone allows mustering
            // even when no pieces remain in the pools.
            return canMuster || validSupply || canMusterAtPort;
        }

        /// <summary>
        /// Coroutine entry for AI selections: it yields once before deciding, then asks aiProfile
        /// to choose. Any exception from the profile is logged and DefaultRandomChoice picks
        /// instead, so the match continues rather than stopping on a failed AI decision.
        /// </summary>
        public override IEnumerator SelectFrom(SelectionMessage selection, Match match)
        {
            yield return null;
            var sc = new AIChoiceContext(match, selection);
            ((IronMatch)Match).AILog(this, $"Received this selection: {selection}");

            try
            {
                aiProfile.MakeChoice(selection, sc);
            }
            catch (Exception e)
            {
                Debug.LogError($"AI threw an exception when handling a selection {selection}");
                Debug.LogException(e);
                //in case we can't make a valid decision, take the default one and make the game continue
                DefaultRandomChoice(selection, sc);
            }
        }

        /// <summary>
        /// Fills OrderPool with this house's order tokens. The default set is used unless the
        /// scenario is Tutorial01 or Tutorial02; a vassal always gets the vassal set, overriding
        /// any scenario choice. Each created order is tagged with the house and its own ArchID,
        /// which GetValidPlayOrders compares against FilteredOrders.
        /// </summary>
        private void CreateOrders(IronMatch ironMatch, FamilyHouses house)
        {
            var ordersToCreate = DefaultOrders.orders;
            switch (((IronMatchInitData)ironMatch.matchInitData).scenarioID)
            {
                case "Tutorial01":
                    ordersToCreate = DefaultOrders.tutorialOne;
                    break;
                case "Tutorial02":
                    ordersToCreate = DefaultOrders.tutorialTwo;
                    break;
            }

            if (GetAttributeValue<bool>(IronAttributes.IsVassal, false))
            {
                ordersToCreate = DefaultOrders.vassalOrders;
            }
 
            foreach (ArchetypeID archID in ordersToCreate)
            {
                var rc = (ObjectAttributes)ironMatch.Archetypes.CreateEntity(archID, this.Match, this, OrderPool);
                rc.Has<FamilyHouses?>(IronAttributes.House, house);
                rc.Has(IronAttributes.ArchID, archID);
            }
        }

        /// <summary>
        /// Creates maxToCreate pieces of one archetype under parent, each tagged with the house and
        /// ArchID; a count of 0 or less creates nothing.
        /// </summary>
        private void CreateInitialPieces(ArchetypeID archToCreate, int maxToCreate, Entity parent, IronMatch ironMatch, FamilyHouses house)
        {
            for (int i = 0; i < maxToCreate; i++)
            {
                ObjectAttributes rc = (ObjectAttributes)ironMatch.Archetypes.CreateEntity(archToCreate, this.Match, this, parent);
                rc.Has<FamilyHouses?>(IronAttributes.House, house);
                rc.Has(IronAttributes.ArchID, archToCreate);
            }
        }

        /// <summary>
        /// For each map index, takes one piece from the given pool and moves it onto the node with
        /// that index, then discards any neutral force on that node into the garrison discard.
        /// Ships sent to a land node go into that node's port child, or onto the land itself with
        /// an error logged when it has no port. Non-ship pieces are chosen by this player's house
        /// because the shared power token pool holds every house's tokens.
        /// </summary>
        private void MoveStartingPieces(IronNodeIndex[] indicesToMoveTo, Entity moveFromChildren, IronPlaymat ip)
        {
            foreach (var moveToIndex in indicesToMoveTo)
            {
                Entity moveToEntity = ip.GetMapNodeWithIndex(moveToIndex);
                // The neutral force is looked up before the move, so it is found even though the
                // new piece is placed on the same node.
                Entity neutralForce = ip.GetNeutralForce(moveToEntity);
                if (moveToEntity != null)
                {
                    // The pool's first child decides the kind of piece; an empty pool makes First
                    // throw here.
                    if (moveFromChildren.Children.First().GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship)
                    {
                        var moveIronType = moveToEntity.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None);
                        if (moveIronType == IronTypes.Land)
                        {
                            //find the port in the land
                            Entity portInMove = moveToEntity.Children.Find(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Port);
                            if (portInMove != null)
                            {
                                moveFromChildren.Children.First().MoveTo(portInMove);
                            }
                            else
                            {
                                //if there is no port, just drop in the land
                                Debug.LogError("Found a ship entity being created in a land region without a port!");
                                moveFromChildren.Children.First().MoveTo(moveToEntity);
                            }
                        }
                        else
                        {
                            moveFromChildren.Children.First().MoveTo(moveToEntity);
                        }
                    }
                    else
                    {
                        var house = GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
                        // First throws when the pool holds no piece of this house, so the shared
                        // pool must contain enough of this house's tokens for every listed index.
                        moveFromChildren.Children.Where(child => child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == house).ToList().First().MoveTo(moveToEntity);
                    }
                }

                if (neutralForce != null)
                {
                    neutralForce.MoveTo(ip.GarrisonDiscard); //move to discard, there is no location to return to
                }
            }
        }

        /// <summary>
        /// Returns the commanding player for a vassal, or this player otherwise, so callers can
        /// compare against one account either way.
        /// </summary>
        public IronPlayer GetVassalCommander()
        {
            return this.IsVassal() ? this.IsVassalTo() : this;
        }

        /// <summary>
        /// Tests whether adding increment units at the location keeps supply valid, using the
        /// supplied army sizes or, when none are given, the sizes from GetOtherArmySizes. Adding
        /// exactly one unit to an empty area always passes, since a lone unit is not an army.
        /// </summary>
        public bool OneSupplyValidity(Entity musterLocation, List<int> passedInArmySizes = null, int increment = 1)
        {
            IronPlaymat ip = this.IronMatch.IronPlaymat;
            FamilyHouses house = this.House();
            var armySizes = passedInArmySizes ?? GetOtherArmySizes(musterLocation);
            var armySizeHere = ip.FriendlyWarPieces(house, musterLocation).Count();
            int supplyOfPlayer = GetAttributeValue<int>(IronAttributes.Supply, 0);

            // The && binds before ||, so the shortcut applies only when both armySizeHere is 0 and
            // increment is 1; for example moving two units into an empty area is still checked as
            // an army of 2.
            return armySizeHere == 0 && increment == 1 || validSupplyCheck(armySizes.Append(armySizeHere + increment).ToList(), supplyOfPlayer);
        }

        /// <summary>
        /// Returns true when this house's current armies in controlled areas and ports no longer
        /// fit its supply level according to validSupplyCheck.
        /// </summary>
        public bool IsAtSupplyLimitOrOver() //returns if supply banner is done
        {
            IronPlaymat ip = (IronPlaymat)Match.Playmat;
            int supplyOfPlayer = this.GetAttributeValue<int>(IronAttributes.Supply, 0);
            var ncNodes = GetControlledNodes();
            var ncPorts = GetControlledPorts();
            var armySizes = ncNodes.Concat(ncPorts).Select(node => ip.FriendlyWarPieces(ourHouse, node).Count()).ToList();
            armySizes = armySizes.Where(army => army > 1).ToList();
            return !validSupplyCheck(armySizes, supplyOfPlayer);
        }

        /// <summary>
        /// Gives the action to run before an AI decision: on order confirmation the AI game log
        /// message, and on the combat card choice a support message for the first other player
        /// supporting the side this player fights on. Otherwise, including a combat where this
        /// player is neither attacker nor defender, a no-op action is returned.
        /// </summary>
        public override Action GetPlayerPreAIDecisionAction(SelectionMessage selection)
        {
            IronMatch m = (IronMatch)Match;

            if (selection.Prompt?.ID == "IronCanis.match.actions.ConfirmOrders")
            {
                return m.gameLogManager.GetAIGameLogMessage(this);
            }

            if (selection.Prompt?.ID == "IronCanis.match.actions.CombatResolution.CardChoice")
            {
                CombatInfo combatInfo = m.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
                if(combatInfo.Attacker == AccountID)
                {
                    var supportsWithEnemyAllies = combatInfo.AttackingSupport.Where(si => si.player != AccountID).Select(si => si.player).Distinct();
                    // The loop returns on its first iteration, so only the first distinct
                    // supporting player gets a message.
                    foreach(var supporter in supportsWithEnemyAllies)
                    {
                        return m.gameLogManager.GetCombatSupportMessage(this, supporter);
                    }
                }
                else if (combatInfo.Defender == AccountID)
                {
                    var supportsWithEnemyAllies = combatInfo.DefendingSupport.Where(si => si.player != AccountID).Select(si => si.player).Distinct();
                    foreach (var supporter in supportsWithEnemyAllies)
                    {
                        return m.gameLogManager.GetCombatSupportMessage(this, supporter);
                    }
                }
            }
            return new NoopAction(Match);
        }

        /// <summary>
        /// Map nodes the AI treats as targets. Normally they come from IronConstants for this
        /// house, AI difficulty, scenario and Dance With Dragons; in Feast For Crows they are
        /// replaced by the objective areas listed on the cards in ObjectivesHand, both area lists
        /// of each card combined.
        /// </summary>
        public List<Entity> SpecialTargets()
        {
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;
            var m = (IronMatch)this.Match;
            var levelName = ((IronMatchInitData)m.matchInitData).scenarioID;
            List<IronNodeIndex> validTargets = IronConstants.GetValidTargets(this.ourHouse, this.aiProfile.Difficulty, levelName, m.DanceWithDragons);
            if (m.FeastForCrows)
            {
                validTargets = ObjectivesHand.Children.SelectMany(card => card.GetAttributeValue<List<IronNodeIndex>>(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>())
                                           .Concat(card.GetAttributeValue<List<IronNodeIndex>>(IronAttributes.AFFCObjectiveAreas2, new List<IronNodeIndex>()))).ToList();

                return validTargets.Select(idx => ip.GetMapNodeWithIndex(idx)).ToList();
            }
            return validTargets.Select(idx => ip.GetMapNodeWithIndex(idx)).ToList();
        }

        /// <summary>
        /// Scores a location for the AI by its distance to the nearest special target not already
        /// ruled by this house; nearer targets give higher scores, scaled by the profile's
        /// distanceScalar.
        /// </summary>
        public int GetDistanceToClosestTarget(IronMapNode mapLocation)
        {
            IronMatch m = (IronMatch)Match;
            var originalDistScalar = this.aiProfile.distanceScalar;

            // Distances of 10 or more never lower minDist, so with no target nearer than 10 the
            // score is (100 - 10) times the scalar.
            var minDist = 10; //10 = max value of closestTarget
            foreach (var target in this.SpecialTargets())
            {
                var houseTarget = ((IronMapNode)target).GetRulingHouse();
                if (houseTarget != this.House())
                {
                    // Standing on an unruled target returns the top score, 100 times the scalar.
                    if (mapLocation == target) { return 100 * originalDistScalar; } // at the target

                    int closestTarget = mapLocation.ShortestDistanceToTarget((IronMapNode)target, this.House());
                    m.AILog(this, $"Shortest Land Distance from {mapLocation} to {target} is {closestTarget}");
                    if (closestTarget < minDist)
                    {
                        minDist = closestTarget;
                    }
                }
            }

            // Example: with distanceScalar 1000 and a nearest unruled target 3 steps away, the
            // result is (100 - 3) * 1000 = 97000.
            return (100-minDist) * originalDistScalar; //invert the range for distance 

        }
    }
}
