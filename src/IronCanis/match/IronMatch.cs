/*
 * Sets up and runs one match: Configure builds or restores the playmat and creates one IronPlayer
 * per init-data player, and Start then runs a new or restored RunMatchAction on the "match"
 * thread. Every outgoing message passes through Write. Write records a pending selection with
 * AsmodeeMatch when one exists, appends the message to pveGameState in campaign or skirmish games,
 * and then routes it through MessageRouter. InitPVEGame either rebuilds a saved game by replaying
 * its stored actions in two parts, or starts a new IronGameState holding the AI configuration.
 * Configure sets the matchInitData that Start, InitPVEGame and the save paths cast and read, so it
 * must run first.
 */
using System;
using Google.Protobuf;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Utils;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.json;
using Canis.messageRouters;
using Canis.utils.ids;
using IronCanis.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using IronCanis.networking.messages;
using IronCanis.networking.protobuf;
using Logging;
using UnityEngine;
using Canis.attributes;
using IronCanis.archetypes.houseArchs.Vassals;
using gamelib.IronCanis.entities;
using Action = Canis.actions.Action;


namespace IronCanis.match
{
    // Top-level entity for a match.
    public class IronMatch : Match
    {
        private readonly int randomSeed;
        /// <summary>
        /// Read-only view over turnOrderedPlayers, so it shows the players that Configure adds at
        /// its end without being copied again.
        /// </summary>
        public readonly ReadOnlyCollection<IronPlayer> TurnOrderedPlayers;
        public readonly archetypes.IronArchetypes Archetypes;
        /// <summary>
        /// Set from CastlesToWin in Configure; stays 0 until then.
        /// </summary>
        public int MaxScore = 0;
        public bool ReloadingMatch = false;
        /// <summary>
        /// Campaign or skirmish snapshot, set only by InitPVEGame; Write and addToAllianceMsgs
        /// dereference it, so InitPVEGame must run before them in those modes.
        /// </summary>
        private IronGameState pveGameState;
        /// <summary>
        /// True only while applyGameActions or applyDeserializedGameActions is replaying stored
        /// actions, so other code can tell a replayed action from a live one.
        /// </summary>
        public bool restoringGameActions = false;
        public GameLogManager gameLogManager;
        public bool SkipWildlingAttacks;

        public IronPlaymat IronPlaymat => (IronPlaymat)Playmat;

        public event System.Action OnGameSave = () => { };

        /// <summary>
        /// Scenario action handed to Configure; it is stored only and not run here.
        /// </summary>
        public Action ScenarioAction { get; private set; }

        /// <summary>
        /// Only the exact option text "True" counts; the default "false", or "true" in lower case,
        /// both give false.
        /// </summary>
        public bool IsSkirmish => (matchInitData.ValueForOption("Skirmish", "false") == "True");

        public bool IsTidesOfBattle => ((IronMatchInitData)matchInitData).TidesOfBattle;

        public bool IsReconnect => (matchInitData as IronMatchInitData).IsReconnect;

        public bool FeastForCrows => ((IronMatchInitData)matchInitData).FeastForCrows;

        public bool DanceWithDragons => ((IronMatchInitData)matchInitData).DanceWithDragons;

        public AsmodeeMatch AsmodeeMatch { get; private set; }

        /// <summary>
        /// False until Start returns; until then applyGameAction queues incoming actions instead of
        /// routing them.
        /// </summary>
        public bool MatchDeserialized { get; private set; }
        
        /// <summary>
        /// Keyed by account, with room for six players; AddPlayer overwrites an entry, so a
        /// duplicate account keeps only its last player.
        /// </summary>
        private readonly Dictionary<AccountID, IronPlayer> playersMap = new Dictionary<AccountID, IronPlayer>(6);
        private readonly List<IronPlayer> turnOrderedPlayers = new List<IronPlayer>();
        /// <summary>
        /// Raw JSON actions that arrive before MatchDeserialized is set; RunGameActionsQueue drains
        /// them.
        /// </summary>
        Queue<string> intialGameActionQueue = new Queue<string>();

        /// <summary>
        /// Attribute definitions are installed before anything else, and the routers are attached
        /// here; "SetTimer" and "ClearTimer" share one TimerMessageRouter instance.
        /// </summary>
        public IronMatch(int randomSeed)
        {
            MatchDeserialized = false;
            this.randomSeed = randomSeed;
            TurnOrderedPlayers = new ReadOnlyCollection<IronPlayer>(turnOrderedPlayers);
            Canis.attributes.AttributeDefinitions.Initialize(IronAttributes.Definitions);
            Archetypes = archetypes.IronArchetypes.Instance;
            gameLogManager = new GameLogManager(this);
            MessageRouter = new MainMessageRouter(this);
            MessageRouter.InstallSubrouter("ResignPBMGame", new ResignMatchRouter(this));
            var timerRouter = new TimerMessageRouter(this);
            MessageRouter.InstallSubrouter("SetTimer", timerRouter);
            MessageRouter.InstallSubrouter("ClearTimer", timerRouter);
            var gameLogRouter = new IronCanis.messageRouters.GameLogRouter(this);
            MessageRouter.InstallSubrouter("IronGameLogMessage", gameLogRouter);
            ReloadingMatch = false;
        }

        /// <summary>
        /// Uses a deserializing RunMatchAction when reconnecting and a fresh one otherwise.
        /// MatchDeserialized is set only after Run returns, whichever branch ran.
        /// </summary>
        public void Start()
        {
            if (!((IronMatchInitData)matchInitData).IsReconnect)
                Run("match", newMatch());
            else
                Run("match", deserializeMatch());
            MatchDeserialized = true;
        }

        /// <summary>
        /// Returns nothing: it runs a SerializeGameState action on the "match" thread over the
        /// playmat and the account IDs of the turn-ordered players.
        /// </summary>
        public void GetSerializedGameState()
        {
            Action serializeGameState = new SerializeGameState(Playmat, TurnOrderedPlayers.Select(player => player.AccountID), this);

            Run("match", serializeGameState);
        }

        public virtual void Configure(MatchInitData mid, Action scenario)
        {
            // Restarts entity numbering at 1, so each configured match hands out IDs from the same
            // starting point.
            EntityID.ResetNextID(1);
            ScenarioAction = scenario;
            base.Configure(mid);
            var initData = (IronMatchInitData)matchInitData;

            IronPlaymat map;
            // Without a saved state the map is built step by step: areas first, then neighbour
            // links, then neutral force tokens. With a saved state the playmat is rebuilt from its
            // serialized entities.
            if (mid.gameState == null)
            {
                Playmat = map = new IronPlaymat(this, "Playmat");
                map.BuildMap();
                map.BuildNeighbors();
                map.BuildNeutralForceTokens(this);
            }
            else
                Playmat = map = new IronPlaymat(matchInitData.gameState.Entities, this, null);

            // The AI constants singleton is installed only once; later matches reuse it.
            if (ai.AIConstants.Constants == null)
            {
                ai.AIConstants.SetInstance(new ai.AIConstantsRef());
            }

            MaxScore = initData.CastlesToWin;

            // Maps each in-game archetype's House attribute to its archetype ID. ToDictionary
            // throws if two archetypes share a house.
            var houseToArchID = initData.ArchsForGame.ToDictionary(a => Archetypes.Get(a).GetAttributeValue(IronAttributes.House, FamilyHouses.None));
            var vassalHouseToArchID = new Dictionary<FamilyHouses, ArchetypeID>
            {
                {FamilyHouses.Arryn, HouseArrynVassal.archID},
                {FamilyHouses.Baratheon, HouseBaratheonVassal.archID},
                {FamilyHouses.Greyjoy, HouseGreyjoyVassal.archID},
                {FamilyHouses.Lannister, HouseLannisterVassal.archID},
                {FamilyHouses.Martell, HouseMartellVassal.archID},
                {FamilyHouses.Stark, HouseStarkVassal.archID},
                {FamilyHouses.Tyrell, HouseTyrellVassal.archID}
            };
            // Houses asked for by players, including None. Any house nobody asked for goes into a
            // shuffled pool for players without a valid request.
            var passedInHouses = initData.ironPlayers.Select(player => player.StartingHouse).Distinct();
            var houses = houseToArchID.Where(house => !passedInHouses.Contains(house.Key)).Select(house => house.Value).ToList();
            // Example: archetypes Stark, Lannister and Greyjoy, and players asking for Lannister
            // and None. The pool is Stark and Greyjoy in shuffled order, and the second player
            // takes whichever comes first.
            houses.Shuffle(0, Random.Next());

            for (var x = 0; x < initData.ironPlayers.Count; x++)
            {
                var player = initData.ironPlayers[x];
                var houseAttr = player.StartingHouse;
                ArchetypeID house;
                // A request for a house that is not among this game's archetypes falls back to the
                // pool. Two players asking for the same house both get it. First throws when the
                // pool is empty, for example when there are more players than archetypes.
                if (houseAttr != FamilyHouses.None && houseToArchID.TryGetValue(houseAttr, out var newHouse))
                    house = newHouse;
                else
                {
                    house = houses.First();
                    houses.RemoveAt(0);
                }
                IronPlayer newPlayer;

                // A vassal's archetype is swapped for the vassal archetype of the same house. If
                // that house is missing from the table, TryGetValue sets house to the default
                // ArchetypeID.
                if (player.IsVassal)
                {
                    var familyHouse = Archetypes.Get(house).GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                    vassalHouseToArchID.TryGetValue(familyHouse, out house);
                }
                
                
                // The last constructor argument marks the player as AI; the names get the loop
                // index, e.g. "AIPlayer2".
                newPlayer = player.isHuman ? 
                    new IronPlayer(this, player.accountID, "Human Player" + x, house, false) : 
                    new IronPlayer(this, player.accountID, "AIPlayer" + x, house, true);
                
                // The player is placed under the playmat before its attributes are set and init()
                // runs.
                newPlayer.MoveTo(Playmat);
                var archName = Archetypes.Get(house).GetAttributeValue(TCAttributes.Name, new Canis.utils.localization.LocalizableText("NONAMEFOUND"));
                // Human players show their own name only outside tutorials and campaigns; everyone
                // else shows the archetype name, or "NONAMEFOUND" if it has none.
                var nameVal = (player.isHuman && !IsTutorial && !IsCampaign) ? new Canis.utils.localization.LocalizableText(player.name) : archName;
                newPlayer.Has(TCAttributes.Name, nameVal);
                newPlayer.Has(TCAttributes.IsAIPlayer, !player.isHuman);
                newPlayer.Has(IronAttributes.AILevel, player.aiLevel);
                newPlayer.Has(IronAttributes.IsVassal, player.IsVassal);
                newPlayer.init();
                // AI profile values are copied after init(), from the matching init-data player.
                if (!player.isHuman)
                {
                    newPlayer.aiProfile.Personality = player.Personality;
                    newPlayer.aiProfile.agreeableness = player.Agreeableness;
                    newPlayer.aiProfile.trustworthiness = player.Trustworthiness;
                }
                AddPlayer(newPlayer);
            }

            // Turn order takes the dictionary's values in the order it enumerates them. Map
            // initialization runs only after every player exists.
            turnOrderedPlayers.AddRange(playersMap.Values);
            map.Initialize();
        }

        Action newMatch()
        {
            return new RunMatchAction(this, false);
        }

        Action deserializeMatch() {
            return new RunMatchAction(this, true);
        }

        /// <summary>
        /// Gives AsmodeeMatch the "match" thread and the reconnect snapshot. Once it is set, Write
        /// throws for any message whose player it cannot find.
        /// </summary>
        public void InitAsmodeeMatch(int localPlayerId)
        {
            IronMatchInitData matchInitData = (IronMatchInitData)this.matchInitData;
            AsmodeeMatch = new AsmodeeMatch();
            AsmodeeMatch.Init(base.GameID, localPlayerId, this, base.GetThread("match"), matchInitData.IsReconnect, matchInitData.GameActionsSnapshot);
        }

        /// <summary>
        /// Stores the message as JSON so that a later InitPVEGame reconnect can rebuild the
        /// alliance log.
        /// </summary>
        public void addToAllianceMsgs(GameLogMessage glm) {
            pveGameState.AllianceActions.Add(JSON.ToJSON(glm));
        }
        /// <summary>
        /// On reconnect it parses the saved snapshot and replays its actions; otherwise it creates
        /// a new snapshot holding the game configuration.
        /// </summary>
        public void InitPVEGame()
        {
            IronMatchInitData matchInitData = (IronMatchInitData)this.matchInitData;
            if (matchInitData.IsReconnect)
            {
                pveGameState = IronGameState.Parser.ParseFrom(matchInitData.ironGameState);
                var gameActions = pveGameState.GameActions.Select(serAct => JSON.Deserialize(serAct)).ToArray();
                // Splits the stored actions at the last selection counter. Example: for [A, S1, B,
                // S2, C], where S1 and S2 are counters, the split is 3, so indexes 0 to 2 replay
                // inside RestoreGame and indexes 3 and 4 replay afterwards. With five actions and
                // no counter, the split is 4.
                var lastCounterPoint = gameActions.LastIndexOf(a => a is ISelectionCounter);
                int replaySplitPoint = lastCounterPoint != -1 ? lastCounterPoint : gameActions.Length - 1;
                RestoreGame(gameActions, replaySplitPoint);

                // Saved history logs are replayed as a start/stop pair of a "RestoreGameLogs"
                // sequence, chained on the match thread.
                var gameLogs = gameLogManager.getHistoryLogs();
                if (gameLogs.Any())
                {
                    List<Action> gameActionsLog = new List<Action>();
                    SequenceHelper restoreGamelogs = new SequenceHelper("RestoreGameLogs", this);
                    restoreGamelogs.Has(IronAttributes.GameLogs, gameLogs);
                    gameActionsLog.Add(restoreGamelogs.Start());
                    gameActionsLog.Add(restoreGamelogs.Stop());

                    var actChain = new ChainedAction(this, gameActionsLog);
                    Run("match", actChain);
                }

                // The tail from the split point onward replays only after RestoreGame has put the
                // default message factory back.
                applyDeserializedGameActions(gameActions.Skip(replaySplitPoint).ToList());
                //These messages are populated out of the game snapshot proto
                var allianceMessages = new List<GameLogMessage>();
                // Alliance entries that fail to deserialize are skipped silently.
                foreach (var msg in pveGameState.AllianceActions)
                {
                    SerializableAttributes se = default;
                    if (JSON.TryDeserialize(msg, ref se))
                    {
                        allianceMessages.Add(new GameLogMessage(se));
                    }
                }

                if (allianceMessages.Any())
                {
                    // The restored alliance messages are added to the log manager and also
                    // replayed as a "RestoreAIAlliances" sequence.
                    gameLogManager.AddToLogs(allianceMessages.ToArray());
                    List<Action> gameActionsLog = new List<Action>();
                    SequenceHelper allianceMessagesHelper = new SequenceHelper("RestoreAIAlliances", this);
                    allianceMessagesHelper.Has(IronAttributes.GameLogs, allianceMessages);
                    gameActionsLog.Add(allianceMessagesHelper.Start());
                    gameActionsLog.Add(allianceMessagesHelper.Stop());

                    var gameLogschain = new ChainedAction(this, gameActionsLog);
                    Run("match", gameLogschain);
                }

                // Only the "Tutorial02" scenario fires a "GameResumed" event after a reconnect.
                if (matchInitData.scenarioID == "Tutorial02" && matchInitData.IsReconnect){
                    var resumeAction = new Canis.events.Event("GameResumed").Fire(this);
                    this.Run("match", resumeAction);
                }
            }
            else
            {
                // A new game uses the default message factory and serializes the starting state
                // before the snapshot is created.
                ActionDecorators.MessageActionFactory = new DefaultMessageActionFactory();

                GetSerializedGameState();
                pveGameState = new IronGameState();

                // GameId comes from the match's GameID; version 1 and generating player 0 are
                // fixed values.
                pveGameState.GameId = (long)(TypedID)GameID;
                pveGameState.Version = 1;
                pveGameState.GeneratedByPlayerId = 0;

                List<IronAIPlayer> aiPlayers = new List<IronAIPlayer>();
                foreach (IronPlayer player in TurnOrderedPlayers)
                {
                    if (player.IsAI)
                    {
                        // Starts as Stark, so a Stark player, a house with no case below, or None
                        // all map to the proto's Stark.
                        House protoHouse = House.Stark;
                        switch (player.GetAttributeValue(IronAttributes.House, FamilyHouses.None))
                        {
                            case FamilyHouses.Tyrell:
                                protoHouse = House.Tyrell;
                                break;
                            case FamilyHouses.Baratheon:
                                protoHouse = House.Baratheon;
                                break;
                            case FamilyHouses.Martell:
                                protoHouse = House.Martell;
                                break;
                            case FamilyHouses.Greyjoy:
                                protoHouse = House.Greyjoy;
                                break;
                            case FamilyHouses.Lannister:
                                protoHouse = House.Lannister;
                                break;
                            case FamilyHouses.Arryn:
                                protoHouse = House.Arryn;
                                break;
                        }
                        IronAIPlayer aiPlayerConfig = new IronAIPlayer
                        {
                            Difficulty = player.GetAttributeValue(IronAttributes.AILevel, 0),
                            Personality = player.aiProfile.Personality,
                            House = protoHouse,
                            Vassal = player.GetAttributeValue(IronAttributes.IsVassal, false),
                            Trustworthiness = player.aiProfile.trustworthiness,
                            Agreeableness = player.aiProfile.agreeableness,
                            AccountId = (long)(TypedID)player.OwningPlayer.AccountID
                        };
                        aiPlayers.Add(aiPlayerConfig);
                    }
                }
                // Only one expansion flag is stored; when both are set, DanceWithDragons wins over
                // FeastForCrows.
                IronGameConfiguration.Types.Expansions expansions = IronGameConfiguration.Types.Expansions.None;
                if (matchInitData.DanceWithDragons) {
                    expansions = IronGameConfiguration.Types.Expansions.DanceWithDragons;
                }else if (matchInitData.FeastForCrows) {
                    expansions = IronGameConfiguration.Types.Expansions.AFeastForCrows;
                }
                IronGameConfiguration config = new IronGameConfiguration{
                        TidesOfBattle = IsTidesOfBattle,
                        ExpansionFlags = expansions,
                        TotalPlayers = matchInitData.ironPlayers.Count
                };
                config.AiPlayers.AddRange(aiPlayers);

                pveGameState.Configuration = config;
            }
        }
        /// <summary>
        /// Order matters here. The reconnect factory is installed, then Start runs the
        /// deserializing match, which already sets MatchDeserialized, and then the prefix replays.
        /// After that the default factory returns and the state is serialized again.
        /// </summary>
        void RestoreGame(object[] gameActions, int replaySplitPoint)
        {
            ActionDecorators.MessageActionFactory = new ReconnectMessageActionFactory();

            Start();
            applyDeserializedGameActions(gameActions.Take(replaySplitPoint));

            ActionDecorators.MessageActionFactory = new DefaultMessageActionFactory();

            GetSerializedGameState();
        }

        public void CleanupAsmodeeMatch()
        {
            AsmodeeMatch.Cleanup();
        }

        /// <summary>
        /// Finds the owning player from the message's selection counter, either from an
        /// ISelectionCounter or from a "counter" dictionary entry. The cast to int throws if that
        /// entry holds another boxed type.
        /// </summary>
        public override void Write(object message, AccountID accountId = null)
        {
            PlayerEntity player = null;
            switch (message)
            {
                case ISelectionCounter selection:
                    player = MessageRouter.GetPlayerEntityForCounter(selection.GetCounter());
                    break;
                case Dictionary<string, object> dictSelection:
                    if (dictSelection.ContainsKey("counter"))
                        player = MessageRouter.GetPlayerEntityForCounter((int)dictSelection["counter"]);
                    break;
            }

            // Game log messages skip AsmodeeMatch; every other message needs a resolved player or
            // this throws before anything is stored or routed.
            if (AsmodeeMatch != null && !(message is IronGameLogMessage))
            {
                if (player != null)
                    AsmodeeMatch.AddPendingSelectionForPlayer(player, message);
                else
                    throw new InvalidOperationException("Unable to commit " + message.GetType().Name + " to Asmodee as we cannot determine the player");
            }

            // Every written message is appended in campaign or skirmish games, but the file is
            // saved only for messages from a known, non-AI player.
            if (PVEStoringGame())
            {
                pveGameState.GameActions.Add(JSON.ToJSON(message));
                if (player != null && !player.IsAI)
                {
                    SaveGameState();
                }
            }

            // On a routing failure the error is logged and AsmodeeMatch drops the last pending
            // message for that player, who may be null.
            if(!RouteMessage(message))
            {
                Logging.Debug.LogError($"[IronMatch] Couldn't successfully route message for player {(player?.AccountID ?? AccountID.Empty)}");
                if(AsmodeeMatch != null)
                {
                    AsmodeeMatch.RemoveLastPendingMessage(player);
                }
            }
        }

        bool RouteMessage(object message)
        {
            return MessageRouter.Handle(message, MessageName(message), null);
        }

        /// <summary>
        /// A dictionary message is named by its "name" entry and any other message by its type
        /// name. A dictionary without "name" gives null.
        /// </summary>
        string MessageName(object message)
        {
            string name = null;
            if (message is IDictionary<string, object> dict)
            {
                if (dict.TryGetValue("name", out object nameStr))
                    name = nameStr.ToString();
            }
            else
                name = message.GetType().Name;
            return name;
        }

        public bool PVEStoringGame()
        {
            return IsCampaign || IsSkirmish;
        }

        /// <summary>
        /// Writes to persistentDataPath/savedGames, creating the folder if needed. The file is
        /// named after the scenario, or "Skirmish.json" in skirmish games, and holds protobuf bytes
        /// despite the .json extension.
        /// </summary>
        void SaveGameState()
        {
            string gamesPath = Path.Combine(Application.persistentDataPath, "savedGames");
            if(!Directory.Exists(gamesPath))
            {
                Directory.CreateDirectory(gamesPath);
            }
            string jsonGame = ((IronMatchInitData)matchInitData).scenarioID + ".json";
            if(IsSkirmish) jsonGame = "Skirmish.json";
            SaveGameStateToPath(Path.Combine(gamesPath, jsonGame));
        }

        public void SaveGameStateToPath(string path)
        {
            // Prefers AsmodeeMatch's current state when one exists, and raises OnGameSave only
            // after the write succeeds.
            IronGameState snapShot = (this.AsmodeeMatch != null) ? this.AsmodeeMatch.CurrentGameState : pveGameState;
            File.WriteAllBytes(path, snapShot.ToByteArray());
            OnGameSave();
        }
        public void SaveHumanReadableGameStateToPath(string path)
        {
            // Same source rule as above, but writes the message's ToString text instead of binary
            // protobuf.
            IronGameState snapShot = (this.AsmodeeMatch != null) ? this.AsmodeeMatch.CurrentGameState : pveGameState;
            File.WriteAllText(path, snapShot.ToString());
            OnGameSave();
        }

        /// <summary>
        /// Must use the same folder and file name rule as SaveGameState, or it targets a different
        /// file.
        /// </summary>
        public void DeleteGameState()
        {
            string gamesPath = Path.Combine(Application.persistentDataPath, "savedGames");
            string jsonGame = ((IronMatchInitData)matchInitData).scenarioID + ".json";
            if (IsSkirmish) jsonGame = "Skirmish.json";
            File.Delete(Path.Combine(gamesPath, jsonGame));
        }

        /// <summary>
        /// Before Start finishes the raw JSON is queued; afterwards it is deserialized and routed
        /// at once, and actions that deserialize to null are dropped.
        /// </summary>
        public void applyGameAction(string gameAction)
        {
            if (MatchDeserialized)
            {
                object act = JSON.Deserialize(gameAction);
                if (act != null)
                {
                    RouteMessage(act);
                }
            }
            else
            {
                intialGameActionQueue.Enqueue(gameAction);
            }

        }

        /// <summary>
        /// Replays indexes from start up to but not including end; for example, start 2 and end 5
        /// replays 2, 3 and 4.
        /// </summary>
        void applyGameActions(IList<string> gameActions, int start, int end)
        {
            restoringGameActions = true;
            for (int i = start; i < end; i++)
            {
                var deserializedAction = JSON.Deserialize(gameActions[i]);
                applyDeserializedGameAction(deserializedAction);
            }
            restoringGameActions = false;
        }

        void applyDeserializedGameActions(IEnumerable<object> deserializedActions)
        {
            restoringGameActions = true;
            foreach (var deserializedAction in deserializedActions)
            {
                applyDeserializedGameAction(deserializedAction);
            }
            restoringGameActions = false;
        }

        /// <summary>
        /// Null entries, from JSON that did not deserialize, are skipped rather than routed.
        /// </summary>
        void applyDeserializedGameAction(object deserializedAction)
        {
            if (deserializedAction != null)
            {
                RouteMessage(deserializedAction);
            }
        }

        public void RunGameActionsQueue()
        {
            // Works on a copy and clears the original first, so any action queued while routing
            // goes into the emptied queue rather than the one being read.
            Queue<string> queueToLook = new Queue<string>(intialGameActionQueue);
            intialGameActionQueue.Clear();
            while (!queueToLook.IsEmpty())
            {

                string se = queueToLook.Dequeue();
                object act = JSON.Deserialize(se);
                if (act != null)
                {
                    RouteMessage(act);
                }
            }
        }

        //AI
        public bool IsVassalGame() {
            // True as soon as any player is flagged as a vassal.
            return TurnOrderedPlayers.Any(player => player.GetAttributeValue(IronAttributes.IsVassal, false));
        }

        public List<IronPlayer> GetNonVassalPlayers()
        {
            // Keeps Iron Throne track order. A house on the track with no player gives a null
            // entry, and reading its attribute then throws.
            return IronThroneOrder().Where(player => !player.GetAttributeValue(IronAttributes.IsVassal, false)).ToList();
        }

        public List<IronPlayer> GetVassalPlayers()
        {
            return IronThroneOrder().Where(player => player.GetAttributeValue(IronAttributes.IsVassal, false)).ToList();
        }

        /// <summary>
        /// Results are ranked with the OverrideWinner account first, then by castles, land areas
        /// and supply, all descending, then by throne position ascending. Example: two players with
        /// 5 castles each, holding 8 and 6 lands, rank by land.
        /// </summary>
        public List<PlayerResults> GetOrderedPlayerResults() {
            var results = GetNonVassalPlayers().Select(p =>
            {
                var castles = p.GetAttributeValue(IronAttributes.Score, 0);
                var totalLand = p.GetControlledNodes().Count(area => area.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Land);
                var supply = p.GetAttributeValue(IronAttributes.Supply, 0);
                var rank = p.GetAttributeValue(IronAttributes.IronThroneSpot, 0);
                FamilyHouses house = p.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                return new PlayerResults
                {
                    castles = castles,
                    totalLand = totalLand,
                    supply = supply,
                    ironThroneIndex = rank + 1,
                    house = house,
                    accountID = p.AccountID,
                };

            }).ToList();
            // AccountID.Empty when no override is set, so no real account matches it.
            var overrideWinner = Playmat.GetAttributeValue(IronAttributes.OverrideWinner, AccountID.Empty);
            return results.OrderByDescending(p => p.accountID == overrideWinner).ThenByDescending(p => p.castles).ThenByDescending(p => p.totalLand).ThenByDescending(p => p.supply).ThenBy(p => p.ironThroneIndex).ToList();
        }

        /// <summary>
        /// A Feast for Crows ranking uses castles only, with ties broken by Iron Throne position.
        /// </summary>
        public List<PlayerResults> GetAFFCOrderedPlayerResults() {
            var results = GetNonVassalPlayers().Select(p =>
            {
                var castles = p.GetAttributeValue(IronAttributes.Score, 0);
                var totalLand = p.GetControlledNodes().Count(area => area.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Land);
                var supply = p.GetAttributeValue(IronAttributes.Supply, 0);
                var rank = p.GetAttributeValue(IronAttributes.IronThroneSpot, 0);
                FamilyHouses house = p.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                return new PlayerResults
                {
                    castles = castles,
                    totalLand = totalLand,
                    supply = supply,
                    ironThroneIndex = rank + 1,
                    house = house,
                    accountID = p.AccountID,
                };

            }).ToList();
            // Example: castles 4 and 4 with throne spots 1 and 0 give ironThroneIndex 2 and 1, so
            // the second player ranks first.
            return results.OrderByDescending(p => p.castles).ThenBy(p => p.ironThroneIndex).ToList();
        }

        public MatchResults GetMatchResults()
        {
            var nonVassPlayers = FeastForCrows ? GetAFFCOrderedPlayerResults() : GetOrderedPlayerResults();
            // First throws when there are no non-vassal players.
            var firstPlace = nonVassPlayers.First();
            // An AI leader always counts as winning; a human leader wins only if
            // CompletedScenarioTasks is true, which is the default.
            var won = GetPlayerEntity(firstPlace.accountID).IsAI ? true : Playmat.GetAttributeValue(IronAttributes.CompletedScenarioTasks, true);

            var matchResults = new MatchResults { players = nonVassPlayers };
            if(won)
            {
                matchResults.players.First().didWin = true;
            }
            return matchResults;
        }
        public override Action GetGameResults()
        {
            return ActionDecorators.Send(GetMatchResults(), this, true, false); // we always want game results to resend.
        }

        //Updates
        public override Action GetPreAIDecisionAction(SelectionMessage selection)
        {
             // Before each AI decision, an AI delay effect of magnitude 1 is sent.
             return ActionDecorators.Send(new Canis.messages.effect.EffectPlayed
             {
                 EffectMessage = new Canis.messages.effect.AIDelayEffect { DelayMagnitude = 1 }
             }, this, true, false);
        }

        public override Action PreProcessPlayerChoiceWithPlayer(SelectionMessage selection, PlayerEntity player)
        {
            // Only tutorials apply selection filters; every other case gets a no-op action.
            var filters = ((IronPlayer)player).playerSelectionFilter.GetValidSelectionfilter(selection);
            if (filters.Any() && IsTutorial)
            {
                List<Canis.attributes.IAttribute> tabledAttributes = filters.First().GetAttributes(selection).ToList();
                return new PlayerSelectionFilterAction(tabledAttributes, this).Targeting(player);
            }
            return new NoopAction(this);
        }

        public bool AILogging { get; set; } = false;

        public void AILog(PlayerEntity player, string text) {
        }

        #region Match Stuff

        public override void AddPlayer(PlayerEntity player)
        {
            // Overwrites any player already stored under the same account.
            playersMap[player.AccountID] = (IronPlayer)player;
        }

        /// <summary>
        /// Returns the PlayerEntity from the match.
        /// </summary>
        public override PlayerEntity GetPlayerEntity(AccountID accountID)
        {
            // Throws KeyNotFoundException for an unknown account; TryGetPlayerEntity returns false
            // instead.
            return playersMap[accountID];
        }

        public bool TryGetPlayerEntity(AccountID accountID, out IronPlayer playerEnt)
        {
            // A null account is rejected before lookup, so the dictionary never sees a null key.
            if (playersMap == null || (TypedID)accountID == (TypedID)null)
            {
                playerEnt = null;
                return false;
            }
            return playersMap.TryGetValue(accountID, out playerEnt);
        }

        public override Entity CreateEntity(Canis.messages.SerializedEntity se, Match m, Entity parent)
        {
            switch (se.EntityName)
            {
                // A "Map" entity is always parented to the playmat and this match, whatever parent
                // was passed. A "Playmat" entity replaces the current playmat.
                case "Map":
                    return new Entity(se, this, Playmat);
                case "Playmat":
                    Playmat = new IronPlaymat(se, m, parent);
                    return Playmat;
            }

            if (EntityUtil.IsPlayer(se)) 
                return new IronPlayer(se, m, parent);
            return new Entity(se, m, parent);
        }
        #endregion Match Stuff

        public override T GetPlayerByIndex<T>(int index)
        {
            // Throws for an index outside the turn order, and gives null when the player is not a
            // T.
            return turnOrderedPlayers[index] as T;
        }

        //Ironthrone Helpers

        /// <summary>
        /// crow player
        /// </summary>
        public IronPlayer GetRavenPlayer()
        {
            // Returns the first non-vassal house on the King's Court track, or null if there is
            // none. Every house on the track must have a player, or the attribute read throws.
            var ravenTrackList = Playmat.GetAttributeValue(IronAttributes.KingsCourtTrack, new List<FamilyHouses> { FamilyHouses.None });
            foreach (var house in ravenTrackList)
            {
                var player = GetPlayerFromHouse(house);
                if (!player.GetAttributeValue(IronAttributes.IsVassal, false))
                {
                    return player;
                }
            }
            return null;

        }

        /// <summary>
        /// iron throne player
        /// </summary>
        public IronPlayer GetIronThronePlayer()
        {
            // Same rule as GetRavenPlayer, applied to the Iron Throne track.
            var ironThroneList = Playmat.GetAttributeValue(IronAttributes.IronThroneTrack, new List<FamilyHouses> { FamilyHouses.None });
            foreach (var house in ironThroneList)
            {
                var player = GetPlayerFromHouse(house);
                if (!player.GetAttributeValue(IronAttributes.IsVassal, false))
                {
                    return player;
                }
            }
            return null;

        }

        /// <summary>
        /// Same rule as GetRavenPlayer, applied to the Fiefdom track.
        /// </summary>
        public IronPlayer GetValyrianSwordPlayer()
        {
            var fiefTrackList = Playmat.GetAttributeValue(IronAttributes.FiefdomTrack, new List<FamilyHouses> { FamilyHouses.None });
            foreach (var house in fiefTrackList)
            {
                var player = GetPlayerFromHouse(house);
                if (!player.GetAttributeValue(IronAttributes.IsVassal, false))
                {
                    return player;
                }
            }
            return null;

        }

        public IronPlayer GetPlayerFromHouse(FamilyHouses house)
        {
            // Returns the first player in turn order with that house, or null when no player has
            // it.
            return TurnOrderedPlayers.FirstOrDefault((a) => a.House() == house);
        }

        public List<IronPlayer> IronThroneOrder()
        {
            // The track lists houses; each is mapped to its player, keeping track order.
            var ironThroneHouses = Playmat.GetAttributeValue(IronAttributes.IronThroneTrack, new List<FamilyHouses> { FamilyHouses.None });
            return ironThroneHouses.Select(GetPlayerFromHouse).ToList();

        }

        public override Action NotifySelectionFinished(int counter, PlayerEntity selectingPlayer)
        {
            // Sends only to the selecting player, and marks the message to resend the same way
            // GetGameResults does.
            return ActionDecorators.SendTo(new IronSelectionFinished(counter), this, selectingPlayer, true, false);
        }

    }
}
