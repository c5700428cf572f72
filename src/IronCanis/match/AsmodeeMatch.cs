/*
 * Keeps a local match in step with a turn-based game server. The player's selections become
 * compact JSON game actions, which are committed either as a whole game-state blob or as
 * per-player simultaneous user data, and actions the server sends back are replayed into the
 * match. Server callbacks registered in Init drive the flow: each replaces the current protobuf
 * game state, marks which players must select next and wakes the match thread. Selections move
 * from uncommitted to staged to a commit queue. A queued commit is sent at once unless the
 * connection is still connecting, is retried after a reconnect and authentication, and is dropped
 * when the server acknowledges it. Most members need Init to have run first, since it creates the
 * collections and subscriptions they use, and Cleanup undoes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AsmodeeNet.Foundation;
using AsmodeeNet.Network.ScalableServer;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.json;
using Canis.messages;
using Canis.utils.ids;
using Canis.utils.localization;
using com.daysofwonder;
using com.daysofwonder.@async;
using Google.Protobuf;
using Google.Protobuf.Collections;
using IronCanis.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.data.constants;
using IronCanis.match.entities;
using IronCanis.networking.protobuf;
using iron.match;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using UnityEngine;
using Utils;
using Utils.annotations;

namespace IronCanis.match
{
	public class AsmodeeMatch
	{
		/// <summary>
		/// Unity rich-text color tag put in front of every log line from this class; LOG_SUFFIX
		/// closes the tag.
		/// </summary>
		private const string LOG_PREFIX = "<color=green>[A.S.S.] ";
		private const string LOG_SUFFIX = "</color>";

		private GameID gameID;
		private Int32 localPlayerId;
		private IronMatch ironMatch;
		private MatchThread mainThread;
		private GameWorkflow gameWorkflow;
		private ServerConnection serverConnection;
		/// <summary>
		/// Standard commits waiting for a server acknowledgement, keyed by turn index, so a later
		/// commit for the same turn replaces the earlier one. Entries are removed in
		/// onActionCommitedRequestReceived and re-sent by commitQueuedActions after a reconnect.
		/// </summary>
		private Dictionary<Int32, CommitAction> queuedStandardCommitActions = new Dictionary<Int32, CommitAction>();
		/// <summary>
		/// Simultaneous commits waiting for acknowledgement, keyed by player id, so each player has
		/// at most one pending simultaneous commit. Entries are removed when the matching
		/// user-data-updated acknowledgement arrives.
		/// </summary>
		private Dictionary<Int32, CommitAction> queuedSimultaneousCommitActions = new Dictionary<Int32, CommitAction>();
		/// <summary>
		/// Player ids this client is currently expected to select for, each with the reasons (a
		/// normal request, a timeout or both). It is read and changed through
		/// TrackingSelectingForPlayersUtils.
		/// </summary>
		public Dictionary<Int32, HashSet<SelectionSource>> selectingForAsmodeePlayers;
		/// <summary>
		/// The latest protobuf game state. It is built locally on turn 1 and otherwise replaced by
		/// states parsed from server messages. Its GameActions list holds the shortened action
		/// strings.
		/// </summary>
		private IronGameState currentGameState;

		/// <summary>
		/// Maps each shortened action string to its full JSON form. Filled when actions are added
		/// locally, when server actions are merged, and lazily by applyGameActions.
		/// </summary>
		private Dictionary<string, string> truncatedGameActionMap = new Dictionary<string, string>();

		/// <summary>
		/// Actions recorded per player that StagePendingSelections has not yet moved into
		/// stagedPlayerActions.
		/// </summary>
		private Dictionary<PlayerEntity, List<string>> uncommittedPlayerActions;
		/// <summary>
		/// Actions moved out of uncommittedPlayerActions and waiting for CommitStagedSelections.
		/// Each list is cleared once it has been put into a commit.
		/// </summary>
		private Dictionary<PlayerEntity, List<string>> stagedPlayerActions;
		/// <summary>
		/// Alliance actions added or kept since the last successful commit; both commit callbacks
		/// clear this list when the server reports success.
		/// </summary>
		private List<string> uncommittedAllianceActions;

		/// <summary>
		/// True while the current turn is one in which players submit user data independently. It
		/// decides whether CommitStagedSelections sends a simultaneous or a standard commit.
		/// </summary>
		private Boolean isSimultaneousAction;
		private Int32 currentTurnIndex;
		/// <summary>
		/// Set by playerTimeoutRequired before a merge, so the merge commit is sent under the
		/// timed-out player's id; mergeUserData resets it to null.
		/// </summary>
		private Int32? timeoutPlayerId;
		private List<Int32> debugUserData;
		private Boolean debugIsSimultaneousAction;
		private Int32 debugLastMergeSenderId;
		private Boolean debugNextSimultaneous;
		private List<Int32> debugNextPlayerIds;
		private List<Int32> debugSimultaneousPlayers;
		private Int32 debugLastTimeoutPlayerId;
		/// <summary>
		/// Set on disconnect, so that onConnectedToServer only starts catch-up work after a real
		/// drop.
		/// </summary>
		private Boolean isDisconnected;

		/// <summary>
		/// Account id to house, filled in Init from the turn-ordered players and used only to
		/// enrich log lines.
		/// </summary>
		private Dictionary<Int64, FamilyHouses> accountIdHouseMap;

		public IronGameState CurrentGameState => currentGameState;
		/// <summary>
		/// Counts players whose last reported presence is Connected. The dictionary is empty until
		/// the first presence event, so this is 0 until then.
		/// </summary>
		public Int32 PlayersInGame => playerPresence.Count(e => e.Value == GameWorkflow.Presence.Connected);

		private Dictionary<Int32, GameWorkflow.Presence> playerPresence;

		public enum SelectionSource {
			Request,
			Timeout,
		}

		/// <summary>
		/// A commit that can be re-sent: it keeps everything needed to repeat the same server call,
		/// so commitQueuedActions can retry it after a reconnect without rebuilding it.
		/// </summary>
		private abstract class CommitAction
		{
			public Int32 TurnIndex { get; }
			public Int32 PlayerId { get; }
			protected Int64 gameID { get; }
			protected GameWorkflow gameWorkflow { get; }
			protected Action<ErrorCode?> commitCallback { get; }

			protected CommitAction(GameWorkflow gameWorkflow, Action<ErrorCode?> commitCallback, Int64 gameID, Int32 playerId, Int32 turnIndex)
			{
				this.gameWorkflow = gameWorkflow;
				this.commitCallback = commitCallback;
				this.gameID = gameID;
				this.PlayerId = playerId;
				this.TurnIndex = turnIndex;
			}

			public abstract void Commit();
		}

		/// <summary>
		/// Sends one player's serialized simultaneous actions as user data instead of a new game
		/// state.
		/// </summary>
		private class SimultaneousCommitAction : CommitAction
		{
			private readonly byte[] userDataArray;

			public SimultaneousCommitAction(byte[] userDataArray, GameWorkflow gameWorkflow, Action<ErrorCode?> commitCallback, Int64 gameID, Int32 playerId, Int32 turnIndex) : base (gameWorkflow, commitCallback, gameID, playerId, turnIndex)
			{
				this.userDataArray = userDataArray;
			}

			public override void Commit()
			{
				Debug.Log($"{LOG_PREFIX} Simultaneous userData byte size {userDataArray.Length} {LOG_SUFFIX}");
				gameWorkflow.UpdateUserData(commitCallback, gameID, userDataArray, PlayerId, false, true);
			}
		}

		/// <summary>
		/// Sends a full serialized game state together with the order of the next players and the
		/// simultaneous settings and timers for the next turn.
		/// </summary>
		private class StandardCommitAction : CommitAction
		{
			private readonly byte[]       gameStateArray;
			private readonly List<Int32>  nextPlayerIds;
			private readonly Boolean      nextSimultaneous;
			private readonly List<Int32>  simultaneousPlayers;
			private readonly Boolean?      forceNextSimultaneous;
			private readonly Int32        idleTime;
			private readonly Int32        pauseTime;
			/// <summary>
			/// Hides the base property but is given the same turn index, so both views return the
			/// same value.
			/// </summary>
			public new Int32 TurnIndex { get; }

			public StandardCommitAction(byte[] gameStateArray,
									    List<Int32> nextPlayerIds,
									    Boolean nextSimultaneous,
			                            List<Int32> simultaneousPlayers,
									    Int32 idleTime,
										GameWorkflow gameWorkflow,
			                            Action<ErrorCode?> commitCallback,
									    Int64 gameID,
									    Int32 playerId,
									    Int32 turnIndex,
			                            Int32 pauseTime) : base (gameWorkflow, commitCallback, gameID, playerId, turnIndex)
			{
				this.gameStateArray = gameStateArray;
				this.nextPlayerIds = nextPlayerIds;
				this.nextSimultaneous = nextSimultaneous;
				this.simultaneousPlayers = simultaneousPlayers;
				this.idleTime = idleTime;
				this.pauseTime = pauseTime;

				// Assigned separately because the base constructor sets only the hidden base
				// property.
				TurnIndex = turnIndex;
			}

			public override void Commit()
			{
				Debug.Log($"{LOG_PREFIX} Commit gameState byte size {gameStateArray.Length}, nextPlayers: {nextPlayerIds.JoinString()}, nextSimultaneous: {nextSimultaneous} {LOG_SUFFIX}");
				gameWorkflow.CommitAction(commitCallback, gameID, PlayerId, gameStateArray, nextPlayerIds, null, TurnIndex, nextSimultaneous, simultaneousPlayers, true, 0, null, pauseTime, idleTime);
			}
		}

		public Boolean IsApplyingPreviousActions { get; private set; } = false;

		public StatusReport Report { get; private set; }

		public GameID GameID => gameID;

		#region Action keys

		/// <summary>
		/// Pairs of full and shortened JSON keys used by convertToShortGameAction and
		/// convertToFullGameAction to shrink stored actions.
		/// </summary>
		private const String SelectionWithTargets 			= "SelectionWithTargets";
		private const String SelectionWithTargetsShortened 	= "swt";
		private const String GameCustomChoice 				= "GameCustomChoice";
		private const String GameCustomChoiceShortened 		= "gcc";
		private const String MoveSelection 					= "MoveSelection";
		private const String MoveSelectionShortened 		= "ms";
		private const String EntityListTargetResponse 		= "EntityListTargetResponse";
		private const String EntityListTargetResponseShortened = "eltr";
		private const String Counter = "counter";
		private const String CounterShortened = "ctr";
		private const String TargetResponses = "targetResponses";
		private const String TargetResponsesShortened = "trs";
		private const String Selection = "selection";
		private const String SelectionShortened = "sln";
		private const String EntityID = "entityID";
		private const String EntityIDShortened = "eid";
		private const String EntityList = "entityList";
		private const String EntityListShorted = "elt";
		private const String Destination = "destination";
		private const String DestinationShorted = "dstn";
		private const String UnitsToMove = "unitsToMove";
		private const String UnitsToMoveShortened = "utm";
		#endregion

		public Boolean TimedOutPrevSelection { get; set; }
		public Boolean Initialized { get; private set; }
		private RepeatedField<String> gameActionsSnapshot;
		public Boolean IsLiveGame => matchInitData.IsLiveGame;
		private IronMatchInitData matchInitData;

        public void Init(GameID gameID,
                         Int32 localPlayerId,
                         IronMatch ironMatch,
                         MatchThread mainThread,
                         Boolean isReconnect,
						 [CanBeNull] RepeatedField<String> gameActionsSnapshot = null)
        {
            this.gameID = gameID;
            this.localPlayerId = localPlayerId;
            this.ironMatch = ironMatch;
            this.mainThread = mainThread;
            this.gameActionsSnapshot = gameActionsSnapshot;

            // A snapshot of game actions is passed only when resuming after a timed-out selection,
            // so its presence alone sets this flag.
            TimedOutPrevSelection = gameActionsSnapshot != null;
            this.matchInitData = (IronMatchInitData)ironMatch.matchInitData;

            Debug.Log($"{LOG_PREFIX} Initialize Asmodee Match with localPlayerId {this.localPlayerId} {LOG_SUFFIX}");

            // Server workflow and connection are taken from the application singleton; every
            // subscription below is removed again in Cleanup.
            this.gameWorkflow = CoreApplication.Instance.ScalableServerManager.GameWorkflow;
            this.serverConnection = CoreApplication.Instance.ScalableServerManager.ServerConnection;

            this.selectingForAsmodeePlayers = new Dictionary<Int32, HashSet<SelectionSource>>();
            this.uncommittedAllianceActions = new List<string>();
            playerPresence = new Dictionary<Int32, GameWorkflow.Presence>();

            this.gameWorkflow.actionRequiredListener += this.actionRequired;
            this.gameWorkflow.userDataUpdateRequiredListener += this.simultaneousActionRequired;
            this.gameWorkflow.playerTimeoutListener += this.playerTimeoutRequired;
            this.gameWorkflow.gameStateUpdatedListener += this.gameStateUpdated;
            this.gameWorkflow.PresenceDidChange += this.onPlayerPresenceChanged;

            this.serverConnection.DisconnectedFromServer += this.onDisconnectFromServer;
            this.serverConnection.ConnectedToServer += this.onConnectedToServer;

            this.serverConnection.ErrorRequestReceived += this.onErrorRequestReceived;
            this.serverConnection.ActionCommitedRequestReceived += this.onActionCommitedRequestReceived;
            this.serverConnection.ActionRequiredRequestReceived += this.onActionRequiredRequestReceived;
            this.serverConnection.UserDataUpdatedRequestReceived += this.onUserDataUpdatedRequestReceived;
            this.serverConnection.UserDataUpdateRequiredRequestReceived += this.onUserDataRequiredRequestReceived;
            this.serverConnection.GameStateUpdatedRequestReceived += this.onGameStateUpdatedRequestReceived;

            this.uncommittedPlayerActions = new Dictionary<PlayerEntity, List<string>>();
            this.stagedPlayerActions = new Dictionary<PlayerEntity, List<string>>();

            // Check if this is a reconnect (app came back from background, or we just want to sync up with what the Asmodee server is sending us)
            if (isReconnect)
            {
                // A reconnect replays history under the reconnect message factory;
                // handleReconnectStatus switches back to the normal factory before it applies live
                // actions.
                ActionDecorators.MessageActionFactory = new ReconnectMessageActionFactory();

                // On reconnect the state comes from the game information query handled in
                // handleReconnectStatus, and Initialized stays false until that handler finishes.
                CoreApplication.Instance.ScalableServerManager.GeneralWorkflow.GetGameInformation(this.handleReconnectStatus, this.GameID._ID);
            }
            else
            {
                ActionDecorators.MessageActionFactory = new AsmodeeMessageActionFactory();

                ironMatch.GetSerializedGameState();
            }

            // Built after the branch above, so log lines that use it inside the asynchronous
            // callbacks rely on this running before those callbacks fire.
            accountIdHouseMap = new Dictionary<Int64, FamilyHouses>(ironMatch.TurnOrderedPlayers.Count);
            foreach (var player in ironMatch.TurnOrderedPlayers)
                accountIdHouseMap[player.AccountID._ID] = player.ourHouse;

            // we might have gotten a actionRequired before we set up our listeners. process it now
            ActionRequiredRequest registeredRequest = this.gameWorkflow.CachedRequest;
            // Replays an action-required request that arrived before the listeners were attached,
            // then clears the cache so the request is not handled twice.
            if (registeredRequest != null)
            {
                this.actionRequired(registeredRequest.GameId, registeredRequest.State.ToByteArray(), registeredRequest.Players.ToList(), registeredRequest.NextPlayerIds.ToList(), registeredRequest.TurnIndex, registeredRequest.InvitedBy, registeredRequest.PlayerClock, registeredRequest.UserData.ToList(), registeredRequest.InterruptionData.ToList(), registeredRequest.PauseTime);

                this.gameWorkflow.CachedRequest = null;
            }

            // Grab game info to see if we should be going into a simultaneous selection right away,
            // but only if this is a fresh crate and we don't know the next player.
            // Otherwise wait for ACK on static commit
            if (!isReconnect)
            {
                this.Initialized = true;
                CoreApplication.Instance.ScalableServerManager.GeneralWorkflow.GetGameInformation(this.statusReportReceived, this.GameID._ID);
            }
        }

        /// <summary>
        /// Handles the game information query made for a fresh match. When the server reports a
        /// running game at turn index 2 and no simultaneous turn has been set up locally, it starts
        /// one by hand with every turn-ordered player as a participant. Because the local player is
        /// then in the participant list, simultaneousActionRequired prompts it.
        /// </summary>
        private void statusReportReceived(ErrorCode? code, StatusReport report)
        {
            // if we're supposed to be simultaneous with no players supposedly in it, we skipped setting up
            if (report.Status == GameStatus.Running &&
                report.TurnIndex == 2 &&
                !this.isSimultaneousAction)
            {
                List<Int32> basePlayerIds = this.ironMatch.TurnOrderedPlayers.Select(p => (Int32)p.AccountID._ID).ToList();

                this.simultaneousActionRequired(report.GameId, report.TurnIndex, basePlayerIds, report.Data.ToByteArray());
            }
        }

		public void Forfeit()
		{
			// Asks the server to forfeit this game; the result only produces a warning log when it
			// is an error.
			gameWorkflow.GameForfeit(onForfeitComplete, gameID._ID);
		}

		private void onForfeitComplete(ErrorCode? error, Boolean? gameAborted)
		{
			if (error.HasValue && error.Value != ErrorCode.Ok)
				Debug.LogWarning($"Error forfeiting {error}");
		}

		/// <summary>
		/// Rebuilds local match state from a game information report after a reconnect. It stores
		/// the report and, on success, parses the state, replays past actions in stages and then
		/// decides which players must select again. Actions that belong to the turn still in
		/// progress are held back in extraActions and applied only after the normal message factory
		/// is restored.
		/// </summary>
		private void handleReconnectStatus(ErrorCode? errorCode, StatusReport statusReport)
        {
            this.Report = statusReport;

            // On an error, only Report is stored; the snapshot is still cleared at the end of the
            // method.
            if (errorCode == null || errorCode == ErrorCode.Ok)
            {
                if (IsLiveGame)
                {
                    serverConnection.SendResumeSyncGameRequest(gameID._ID);
                }
                this.currentGameState = IronGameState.Parser.ParseFrom(statusReport.Data);

                // Every stored action is shortened, so the full form is rebuilt here before
                // replay.
                foreach (String gameAction in currentGameState.GameActions)
                    truncatedGameActionMap[gameAction] = convertToFullGameAction(gameAction);

                this.currentTurnIndex = statusReport.TurnIndex;
                this.isSimultaneousAction = currentGameState.NextSimultaneous;

                var                 extraActions   = new List<String>();
                // User data the local player already submitted this turn. Its presence means the
                // local player was part of an unfinished simultaneous turn.
                var                 simUserData    = statusReport.UserData.SingleOrDefault(a => a.PlayerId == localPlayerId);
                // resumed means a snapshot of already applied actions was passed to Init. For
                // example, with 5 server actions and a 3-action snapshot, actions 0 to 2 are
                // replayed from the snapshot and actions 3 and 4 become extra actions.
                var                 resumed        = gameActionsSnapshot != null;
                Int32               turnActions    = currentGameState.GameActions.Count;
                if (turnActions > 0)
                {
	                ironMatch.Start();
	                    
	                if (simUserData != null)
	                {
	                    // While true, the match is being told these actions are history rather
	                    // than new moves.
	                    IsApplyingPreviousActions = true;
	                    if (resumed)
	                    {
		                    // The snapshot covers actions already seen locally, so it is replayed
		                    // in full before the flag is cleared.
		                    applyGameActions(gameActionsSnapshot, 0, gameActionsSnapshot.Count);
		                    IsApplyingPreviousActions = false;

		                    for (Int32 i = gameActionsSnapshot.Count; i < turnActions; i++)
			                    extraActions.Add(currentGameState.GameActions[i]);
	                    }
	                    else
	                    {
		                    // restore everything except the most recent action
		                    applyGameActions(currentGameState.GameActions, 0, turnActions - 1);
		                    // The flag is cleared before the latest action so that the latest
		                    // action is applied as a live move.
		                    IsApplyingPreviousActions = false;

		                    // then apply the most recent action on its own
		                    var lastAction = new List<String> { currentGameState.GameActions.Last() };
		                    applyGameActions(lastAction, 0, 1);
	                    }

	                    // set up the sim for the simultaneous actions
	                    SimultanousGameStateAction simActions = SimultanousGameStateAction.Parser.ParseFrom(simUserData.Data);
	                    // The stored user data is stamped with the current turn index before it is
	                    // used.
	                    simActions.TurnIndex = currentTurnIndex;

	                    // Replays all but the last of the player's own simultaneous actions; the
	                    // last one goes into extraActions and is applied after the factory switch.
	                    applyGameActions(simActions.GameActions, 0, simActions.GameActions.Count - 1);

	                    // and then add the last person's action to the sim to commit when local player is done
	                    extraActions.Add(simActions.GameActions[simActions.GameActions.Count - 1]);
                    }
                    else if (resumed)
                    {
	                    applyGameActions(gameActionsSnapshot, 0, gameActionsSnapshot.Count);

	                    for (Int32 i = gameActionsSnapshot.Count; i < turnActions; i++)
		                    extraActions.Add(currentGameState.GameActions[i]);
                    }
                    // not in a simultaneous action
                    else
                    {
	                    // so, apply all actions, including the most recent actor
	                    applyGameActions(currentGameState.GameActions, 0, turnActions - 1);
	                    // The latest action is held back and applied after the normal factory is
	                    // installed, so it runs like a live move.
	                    extraActions.Add(currentGameState.GameActions[turnActions - 1]);
                    }
                }
                // game just started and locaplayer is waiting for simsactions
                else if (simUserData != null)
                {
                    // No game actions have been committed yet, but the local player already sent
                    // simultaneous user data. That data is replayed the same way, with its last
                    // action held back.
                    ironMatch.Start();

                    SimultanousGameStateAction simActions = SimultanousGameStateAction.Parser.ParseFrom(simUserData.Data);
                    simActions.TurnIndex = currentTurnIndex;

                    // sim session, restore snapshot sims (minus most recent)
                    IsApplyingPreviousActions = true;
                    applyGameActions(simActions.GameActions, 0, simActions.GameActions.Count - 1);
                    IsApplyingPreviousActions = false;

                    // set up the sim for the simultaneous actions
                    extraActions.Add(simActions.GameActions[simActions.GameActions.Count - 1]);
                }
                else
                {
                    // not in a simultaneous action that we have results for, and no actions have been taken yet, need to wait for server to set it up
                    matchInitData.IsReconnect = false;
                    // Nothing to replay, so the local player is simply marked to select and the
                    // flow waits for the server.
                    TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, localPlayerId, SelectionSource.Request);
                }

                // Restores the normal message factory that Init replaced for the reconnect, before
                // the held-back actions run.
                if (!(ActionDecorators.MessageActionFactory is AsmodeeMessageActionFactory))
                {
                    ActionDecorators.MessageActionFactory = new AsmodeeMessageActionFactory();
                }

                ironMatch.GetSerializedGameState();

                // apply remaining turn actions, then wait for player to select
                applyGameActions(extraActions, 0, extraActions.Count);

                // active player is locally controlled, so add us to the prompt list
                if (statusReport.Status == GameStatus.Running)
                {
                    // Reads the local player's IsSelecting text; a non-empty value means the
                    // replayed state left the local player facing a prompt.
                    var isSelecting = ironMatch.TurnOrderedPlayers.Where(a => a.AccountID._ID == localPlayerId).Select(a => a.GetAttribute<LocalizableText>(IronAttributes.IsSelecting).Value).FirstOrDefault();

                    if (isSelecting != null && isSelecting != LocalizableText.Empty)
                    {
	                    TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, localPlayerId, SelectionSource.Request);
                    }
                }
                else if (statusReport.TurnId == localPlayerId || statusReport.ActivePlayer == localPlayerId)
                {
                    TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, statusReport.TurnId, SelectionSource.Request);
                }

                this.Initialized = true;

                // Restores any saved game log history into the match through a start/stop sequence
                // run on the match thread.
                List<GameLogMessage> logs = ironMatch.gameLogManager.getHistoryLogs();
				if (logs.Any())
                {
					List<Canis.actions.Action> actions = new List<Canis.actions.Action>();
                    SequenceHelper helper = new SequenceHelper("RestoreGameLogs", ironMatch);
                    helper.Has(IronAttributes.GameLogs, logs);

                    actions.Add(helper.Start());
                    actions.Add(helper.Stop());

                    ChainedAction chainedAction = new ChainedAction(ironMatch, actions);
                    ironMatch.Run("match", chainedAction);
                }

                //Always add all selecting non-AI players to selecting list to prompt them to reselect


                var activeHumanPlayerIds = ironMatch.TurnOrderedPlayers.Where(p => !p.IsAI && !statusReport.Forfeiters.Contains(Convert.ToInt32(p.AccountID._ID))).Select(p => Convert.ToInt32(p.AccountID._ID)).ToArray();

                // get list of ids that need to re-select
                var needSelect = statusReport.PlayerUserDataRequired.Except(statusReport.PlayerUserDataUpdated).ToList();
                // When resuming, every player who still owes user data must reselect. Otherwise
                // human players who have not forfeited are left out. For example, required
                // [1,2,5], updated [2] and humans [1,2] give needSelect [1,5]; without a snapshot
                // reselect is [5], with one it is [1,5].
                var reselect = resumed ? needSelect : needSelect.Except(activeHumanPlayerIds).ToList();

                // Only the client whose player is the server's active player takes on the
                // reselection, so other clients do not prompt for the same ids.
                if (reselect.Any() && statusReport.Status == GameStatus.Running && statusReport.ActivePlayer == localPlayerId)
                {
                    String needed = reselect.JoinString();
                    Debug.Log($"Reconnecting into simultaneous selection (after timeout? {resumed}), need to select for" +
                              $" [{needed}] ({activeHumanPlayerIds.JoinString()})");

                    foreach (Int32 id in reselect)
                    {
	                    // Human players are marked as timed out and the others, such as AI or
	                    // forfeited players, as a plain request, so LocalPlayerTimedOut can tell
	                    // the two apart.
	                    var src = activeHumanPlayerIds.Contains(id) ? SelectionSource.Timeout : SelectionSource.Request;

	                    TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, id, src);
                    }

                    // show the user they need to select something
                    mainThread.Run();
                }
                else if (simUserData != null && !needSelect.Any())
                {
                    // merge user data if not simultaneous action
                    // and the user data is ours
                    mergeUserData(statusReport.UserData.ToList(), statusReport.TurnId);
                }
            }

            // Drops the snapshot so a later reconnect does not replay it again.
            gameActionsSnapshot = null;
        }

        /// <summary>
        /// Detaches every listener that Init attached. The server is told to leave the game unless
        /// the match is being reloaded, and a live game first leaves the live sync session.
        /// </summary>
        public void Cleanup()
        {
            this.gameWorkflow.actionRequiredListener -= this.actionRequired;
            this.gameWorkflow.userDataUpdateRequiredListener -= this.simultaneousActionRequired;
            this.gameWorkflow.playerTimeoutListener -= this.playerTimeoutRequired;
            this.gameWorkflow.gameStateUpdatedListener -= this.gameStateUpdated;
            this.gameWorkflow.PresenceDidChange -= this.onPlayerPresenceChanged;

            this.serverConnection.DisconnectedFromServer -= this.onDisconnectFromServer;
            this.serverConnection.ConnectedToServer -= this.onConnectedToServer;

            this.serverConnection.ErrorRequestReceived -= this.onErrorRequestReceived;
            this.serverConnection.ActionCommitedRequestReceived -= this.onActionCommitedRequestReceived;
            this.serverConnection.ActionRequiredRequestReceived -= this.onActionRequiredRequestReceived;
            this.serverConnection.UserDataUpdatedRequestReceived -= this.onUserDataUpdatedRequestReceived;
            this.serverConnection.UserDataUpdateRequiredRequestReceived -= this.onUserDataRequiredRequestReceived;
            this.serverConnection.GameStateUpdatedRequestReceived -= this.onGameStateUpdatedRequestReceived;

            if (!ironMatch.ReloadingMatch)
            {
                if (IsLiveGame)
                {
                    serverConnection.SendLeaveSyncGameRequest(gameID._ID);
                }
                this.gameWorkflow.LeaveGame(gameID._ID);
            }

            this.gameWorkflow = null;
        }

        /// <summary>
        /// Returns true when the player's account id is in the set of players this client must
        /// select for.
        /// </summary>
        public Boolean ShouldProcessSelectionForAccount(AccountID accountID)
        {
	        return TrackingSelectingForPlayersUtils.IsSelectingForPlayer(this, (Int32)accountID._ID);
        }

        public Boolean IsLocalPlayer(AccountID accountID)
        {
            return this.localPlayerId == accountID._ID;
        }

        public Boolean LocalPlayerTimedOut()
        {
            // True only when the local player is marked for selection because of a timeout rather
            // than only a normal request.
            return this.selectingForAsmodeePlayers.TryGetValue(this.localPlayerId, out var sources) && sources.Contains(SelectionSource.Timeout);
        }

        /// <summary>
        /// Records one outgoing selection message as a pending action for a player. A message for a
        /// player who was not prompted is still recorded, with a warning. The game id is cleared
        /// before serializing so it does not appear in the stored JSON, and the JSON is shortened
        /// before storage, with the short-to-full pair remembered for replay.
        /// </summary>
        public void AddPendingSelectionForPlayer(PlayerEntity playerEntity, Object message)
        {
            if (!ShouldProcessSelectionForAccount(playerEntity.AccountID))
            {
                Debug.LogWarning($"{LOG_PREFIX} Adding selection for {playerEntity.AccountID} {accountIdHouseMap[playerEntity.AccountID._ID]} ({message.GetType().Name}) when unprompted {LOG_SUFFIX} {LOG_SUFFIX}");
            }

            if (!this.uncommittedPlayerActions.TryGetValue(playerEntity, out List<String> actions))
            {
                actions = new List<String>();
                uncommittedPlayerActions.Add(playerEntity, actions);
            }

            if (message is SelectionMessage selectionMessage)
                Debug.Log($"{LOG_PREFIX} Added pending selection {selectionMessage.Prompt} for player {playerEntity.AccountID} {accountIdHouseMap[playerEntity.AccountID._ID]} {LOG_SUFFIX}");

            if (message is Canis.messages.GameMessage gameMsg)
            {
                gameMsg.GameID = null;
            }
            else if (message is Networking.selection.messages.outgoing.SelectionWithTargets swtMsg)
            {
                swtMsg.gameID = null;
            }

            String gameAction = JSON.ToJSON(message);
            String shortGameAction = convertToShortGameAction(gameAction);

            truncatedGameActionMap[shortGameAction] = gameAction;

            actions.Add(shortGameAction);
        }

        /// <summary>
        /// Drops the newest pending action for the player. It assumes the list is non-empty when
        /// the player has an entry.
        /// </summary>
        public void RemoveLastPendingMessage(PlayerEntity playerEntity)
        {
            if (this.uncommittedPlayerActions.TryGetValue(playerEntity, out var actions))
            {
                Debug.Log($"{LOG_PREFIX} Removed last selection {actions[actions.Count - 1]} for player {playerEntity.AccountID} {accountIdHouseMap[playerEntity.AccountID._ID]} {LOG_SUFFIX}");
                actions.RemoveAt(actions.Count - 1);
            }
        }

        /// <summary>
        /// Lists the players whose staged list still holds actions.
        /// </summary>
        public List<PlayerEntity> GetPendingSelectionsStaged()
        {
            return this.stagedPlayerActions.Where(a => a.Value.Any()).Select(a => a.Key).ToList();
        }

        /// <summary>
        /// Looks the player up by account id among the turn-ordered players; an unknown id or an
        /// empty list gives false.
        /// </summary>
        public Boolean HasUncommittedPlayerActions(AccountID accountID)
        {
            var player = this.ironMatch.TurnOrderedPlayers.FirstOrDefault(p => p.AccountID == accountID);
            return player != null && this.uncommittedPlayerActions.TryGetValue(player, out var actions) && actions.Count > 0;
        }

        /// <summary>
        /// Moves a player's uncommitted actions into the staged list. A player who is being
        /// selected for has the actions moved, and in a simultaneous turn they are committed at
        /// once. A player who is not being selected for has the pending actions discarded with an
        /// error log. The staged entry is always created, even when nothing is moved.
        /// </summary>
        public void StagePendingSelections(PlayerEntity playerEntity)
        {
            if (!this.stagedPlayerActions.TryGetValue(playerEntity, out var stagedPlayerActions))
            {
                stagedPlayerActions = new List<String>();
                this.stagedPlayerActions.Add(playerEntity, stagedPlayerActions);
            }

            if (ShouldProcessSelectionForAccount(playerEntity.AccountID))
            {
                if (this.uncommittedPlayerActions.TryGetValue(playerEntity, out List<String> unstagedPlayerActions))
                {
                    Debug.Log($"{LOG_PREFIX} Staged {unstagedPlayerActions.Count} actions previously unstaged for player {playerEntity.AccountID} {accountIdHouseMap[playerEntity.AccountID._ID]} {LOG_SUFFIX}");

                    foreach (var action in unstagedPlayerActions)
                        Debug.Log($"{LOG_PREFIX} Action {getFullGameAction(action)} staged {LOG_SUFFIX}");

                    stagedPlayerActions.AddRange(unstagedPlayerActions);
                    unstagedPlayerActions.Clear();

                    if (this.isSimultaneousAction && stagedPlayerActions.Count > 0)
                    {
	                    Debug.Log($"{LOG_PREFIX} Committing {stagedPlayerActions.Count} actions staged selections for player {playerEntity.AccountID} {accountIdHouseMap[playerEntity.AccountID._ID]} {LOG_SUFFIX}");

	                    // A simultaneous commit needs no next-player list, so null is passed.
	                    this.CommitStagedSelections(null);
                    }
                }
            }
            // not in selection, drop some things
            else if (uncommittedPlayerActions.TryGetValue(playerEntity, out List<String> unstagedPlayerActions) && unstagedPlayerActions.Count > 0)
            {
                Debug.LogError($"{LOG_PREFIX} Pending selections for player {playerEntity.AccountID._ID} {accountIdHouseMap[playerEntity.AccountID._ID]} will be dropped, not in selection list [{TrackingSelectingForPlayersUtils.SelectingForPlayersDebugString(this)}] {LOG_SUFFIX}");
                unstagedPlayerActions.Clear();
            }
        }

		/// <summary>
		/// Turns every non-empty staged list into a queued commit and clears that player's
		/// selection flag. In a simultaneous turn each player's actions are sent as user data.
		/// Otherwise the actions are appended to the game state, and the whole state is committed
		/// with nextPlayers placed first. The return value is the simultaneous mode as it stood for
		/// this call.
		/// </summary>
		public Boolean CommitStagedSelections(List<Int32> nextPlayers)
        {
	        // While the connection is connecting, commits are only queued; commitQueuedActions
	        // sends them after reconnecting.
	        var connecting = serverConnection.ConnectionState == ConnectionState.Connecting;

            foreach (var (player, stagedActions) in this.stagedPlayerActions)
            {
                if (stagedActions.Count > 0)
                {
                    var playerId = (Int32)player.AccountID._ID;
                    if (!TrackingSelectingForPlayersUtils.ClearSelectingForPlayer(this, playerId))
                        Debug.LogError($"{LOG_PREFIX} Committing pending selections for {playerId} {accountIdHouseMap[playerId]}, when we might not have been asked to. {LOG_SUFFIX}");

	                Debug.Log($"{LOG_PREFIX} Removed {playerId} from selectingForAsmodeePlayers in CommitStagedSelections {LOG_SUFFIX}");

                    if (this.isSimultaneousAction)
                    {
	                    Debug.Log($"{LOG_PREFIX} CommitPendingSelections (simultaneous) for {playerId} {accountIdHouseMap[playerId]}, connection state {serverConnection.ConnectionState} {LOG_SUFFIX}");

                        var actionContainer = new SimultanousGameStateAction();
                        actionContainer.TurnIndex = this.currentTurnIndex;
                        actionContainer.GameActions.AddRange(stagedActions);
                        
                        var commitAction = new SimultaneousCommitAction(actionContainer.ToByteArray(), gameWorkflow, simultaneousCommitCallback, this.gameID._ID, playerId, this.currentTurnIndex);
                        queuedSimultaneousCommitActions[playerId] = commitAction;
                        
                        
                        if (!connecting)
                        {
	                        commitAction.Commit();
                        }

                        stagedActions.Clear();
                    }
                    else
                    {
	                    Debug.Log($"{LOG_PREFIX} CommitPendingSelections for {playerId} {accountIdHouseMap[playerId]}, nextPlayers: {nextPlayers.JoinString()}, connection state {serverConnection.ConnectionState} {LOG_SUFFIX}");

	                    if (nextPlayers.Count == 0)
		                    throw new InvalidOperationException("nextPlayers cannot be zero");

                        // The version bump and sender id mark this state as a new revision
                        // produced by this client.
                        this.currentGameState.Version++;
                        this.currentGameState.GeneratedByPlayerId = this.localPlayerId;
                        this.currentGameState.GameActions.AddRange(stagedActions);

                        stagedActions.Clear();

                        // The remaining players keep their turn order after nextPlayers. For
                        // players [1,2,3,4] and nextPlayers [3] the commit list is [3,1,2,4] and
                        // not simultaneous; for nextPlayers [1,2] it is [1,2,3,4] and simultaneous
                        // with [1,2].
                        var simultaneousPlayers = this.ironMatch.TurnOrderedPlayers.Select(p => (Int32)p.AccountID._ID).Where(id => !nextPlayers.Contains(id));
                        Debug.Log($"{LOG_PREFIX} CommitStagedSelections non-simultaneous clearing selectingForAsmodeePlayers: " + TrackingSelectingForPlayersUtils.SelectingForPlayersDebugString(this) + $" {LOG_SUFFIX}");
                        // After a standard commit no one is expected to select until the server
                        // asks again.
                        TrackingSelectingForPlayersUtils.ClearSelectingForPlayers(this);

                        this.currentGameState.NextSimultaneous = nextPlayers.Count > 1;

                        var commitPlayerIds = nextPlayers.Concat(simultaneousPlayers).ToList();
                        
                        var isSimultaneous = nextPlayers.Count > 1;
                        var simPlayers = isSimultaneous ? nextPlayers : null;

                        var commitAction = new StandardCommitAction(currentGameState.ToByteArray(), commitPlayerIds, isSimultaneous, simPlayers, getIdleTime(), gameWorkflow, standardCommitCallback, gameID._ID, playerId, currentTurnIndex, getPauseTime());
                        queuedStandardCommitActions[currentTurnIndex] = commitAction;

                        if (!connecting)
                        {
	                        commitAction.Commit();
                        }
                    }
                }
            }

            return this.isSimultaneousAction;
        }

        /// <summary>
        /// Handles the server asking for a standard action. Requests for another game are ignored.
        /// Turn 1 builds the initial state from the local roster and commits it. Later turns adopt
        /// the server state and then either merge submitted user data or prompt the first of the
        /// next players.
        /// </summary>
        private void actionRequired(Int64 gameId, byte[] state, List<Player> players, List<Int32> nextPlayerIds, Int32 turnIndex, Int32 invitedBy, GameClock playerClock, List<PlayerPregameData> userData, List<PlayerPregameData> interruptionData, Int32 pauseTime)
        {
            Debug.Log($"{LOG_PREFIX} ActionRequired for {gameId}, turnIndex {turnIndex}, connection state {serverConnection.ConnectionState} {LOG_SUFFIX}");

            if (this.gameID._ID != gameId)
                return;

            var connecting = serverConnection.ConnectionState == ConnectionState.Connecting;

            this.currentTurnIndex = turnIndex;
            // Turn 1 has no server state yet, so a version-1 state holding every human and AI
            // player's setup is created here.
            if (turnIndex == 1)
            {
                this.currentGameState = new IronGameState { GameId  = gameId, Version = 1, GeneratedByPlayerId = this.localPlayerId };
                this.currentGameState.Configuration = new IronGameConfiguration();

                foreach (var player in this.ironMatch.TurnOrderedPlayers)
                {
                    if (!player.IsAI)
                    {
                        this.currentGameState.Configuration.HumanPlayers.Add(new IronHumanPlayer
                        {
                            PlayerId = (Int32)player.AccountID._ID,
                            House = getProtobufHouseForFamilyHouse(player.ourHouse)
                        });
                    }
                    else
                    {
                        this.currentGameState.Configuration.AiPlayers.Add(new IronAIPlayer
                        {
                            Difficulty = player.aiProfile.Difficulty,
                            AccountId = player.AccountID._ID,
                            Agreeableness = player.aiProfile.agreeableness,
                            House = getProtobufHouseForFamilyHouse(player.ourHouse),
                            Personality = player.aiProfile.Personality,
                            Trustworthiness = player.aiProfile.trustworthiness,
                            Vassal = player.GetAttribute<Boolean?>(IronAttributes.IsVassal).Value ?? false,
                        });
                    }
                }
            }

            if (turnIndex == 1)
            {
	            (List<Int32> nextPlayers, Boolean hasSimPlayers, Int32 idleTimeSecs) =
		            this.ironMatch.IsVassalGame()
			            ? (this.ironMatch.GetNonVassalPlayers().Concat(this.ironMatch.GetVassalPlayers())
				            .Select(a => (Int32)a.AccountID._ID).ToList(), false, getIdleTime())
			            : (players.Select(x => x.Id).ToList(), true, IsLiveGame ? 180 : 0);

                if (hasSimPlayers)
                {
	                this.currentGameState.NextSimultaneous = true;
                }

                // The opening commit is queued under turn 1 and sent as the first of the next
                // players the server named.
                var commitAction = new StandardCommitAction(
	                currentGameState.ToByteArray(),
	                nextPlayers, 
	                nextSimultaneous: hasSimPlayers,
	                simultaneousPlayers: hasSimPlayers ? nextPlayers.ToList() : null,
	                idleTime: idleTimeSecs,
	                gameWorkflow,
	                standardCommitCallback,
	                gameId,
	                playerId: nextPlayerIds[0],
	                turnIndex, 
	                pauseTime: getPauseTime());
                queuedStandardCommitActions[turnIndex] = commitAction;

                if (!connecting)
                {
	                commitAction.Commit();
                }
            }
            else
            {
				IronGameState newState = IronGameState.Parser.ParseFrom(state);
                // Must run before currentGameState is replaced, because it compares the new state
                // with the current one.
                syncAllianceActionsWithRemoteState(newState);
                this.currentGameState = newState;

                // User data in the request means simultaneous submissions are complete, so they
                // are merged and committed instead of prompting a player.
                if (userData.Count > 0)
                {
                    Debug.Log($"{LOG_PREFIX} About to merge user data from actionRequired, nextPlayerIds from Asmodee " + nextPlayerIds.JoinString() + $" {LOG_SUFFIX}");

                    mergeUserData(userData);
                }
                else
                {
                    Debug.Log($"{LOG_PREFIX} Clearing selectingForAsmodeePlayers " + TrackingSelectingForPlayersUtils.SelectingForPlayersDebugString(this) + $" in actionRequired {LOG_SUFFIX}");
                    TrackingSelectingForPlayersUtils.ClearSelectingForPlayers(this);

                    var nextId = nextPlayerIds[0];
                    Debug.Log($"{LOG_PREFIX} Adding id {nextId}, {accountIdHouseMap[nextPlayerIds[0]]} to selectingForAsmodeePlayers in actionRequired {LOG_SUFFIX}");
                    TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, nextId, SelectionSource.Request);

                    // The next turn is a standard single-player turn led by the first id in
                    // nextPlayerIds.
                    this.isSimultaneousAction = false;
                    mainThread.Run();
                }
            }
        }

        /// <summary>
        /// Handles the server opening a simultaneous turn. It adopts the server state, clears every
        /// selection flag and switches to simultaneous mode. Only when the local player is a
        /// participant is that player flagged and the match thread run.
        /// </summary>
        private void simultaneousActionRequired(Int64 gameId, Int32 turnIndex, List<Int32> participant, byte[] state)
        {
            if (this.gameID._ID != gameId)
                return;
			Debug.Log($"{LOG_PREFIX} simultaneousActionRequired for {gameId}, turnIndex {turnIndex}, participant: {participant.JoinString()} {participant.Select(p => $"{p}, {accountIdHouseMap[p]}").JoinString()} {LOG_SUFFIX}");
            this.currentTurnIndex = turnIndex;

            IronGameState newState = IronGameState.Parser.ParseFrom(state);
            syncAllianceActionsWithRemoteState(newState);
            this.currentGameState = newState;

            Debug.Log($"{LOG_PREFIX} simultaneousActionRequired clearing selectingForAsmodeePlayers " + TrackingSelectingForPlayersUtils.SelectingForPlayersDebugString(this) + $" {LOG_SUFFIX}");
            TrackingSelectingForPlayersUtils.ClearSelectingForPlayers(this);

            this.isSimultaneousAction = true;

            if (participant.Contains(this.localPlayerId))
            {
                Debug.Log($"{LOG_PREFIX} simultaneousActionRequired adding local player id {this.localPlayerId} to selectingForAsmodeePlayers {LOG_SUFFIX}");

                TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, this.localPlayerId, SelectionSource.Request);

                mainThread.Run();

                Debug.Log($"{LOG_PREFIX} Running simultaneous selections for player {localPlayerId} {accountIdHouseMap[localPlayerId]} {LOG_SUFFIX}");
            }
        }
        /// <summary>
        /// Handles a player running out of time. With user data present, the offender becomes the
        /// sender of the merge commit. Otherwise the offender is flagged for selection as a timeout
        /// and the match thread runs so this client selects for them, in the mode the state's
        /// NextSimultaneous names.
        /// </summary>
        private void playerTimeoutRequired(Int64 gameId, byte[] state, Int32 offenderId, List<Player> players, List<Int32> nextPlayerIds, PlayerTimeoutRequest.Types.PlayerStatus status, Int32 turnIndex, GameStatus gameStatus, List<PlayerPregameData> userData)
        {
	        if (this.gameID._ID != gameId)
                return;

            Debug.Log($"{LOG_PREFIX} playerTimeoutRequired for {gameId}, turnIndex {turnIndex}, offender {offenderId} {accountIdHouseMap[offenderId]}, status {gameStatus} {LOG_SUFFIX}");

            this.currentTurnIndex = turnIndex;

            IronGameState newState = IronGameState.Parser.ParseFrom(state);
            syncAllianceActionsWithRemoteState(newState);
            this.currentGameState = newState;

            if (userData.Count > 0)
            {
                this.timeoutPlayerId = offenderId;
                Debug.Log($"{LOG_PREFIX} Setting timeoutPlayerId to {offenderId} {accountIdHouseMap[offenderId]} and merging {LOG_SUFFIX}");

                mergeUserData(userData);
            }
            else
            {
                this.isSimultaneousAction = this.currentGameState.NextSimultaneous;

                Debug.Log($"{LOG_PREFIX} playerTimeoutRequired, added {offenderId} {accountIdHouseMap[offenderId]} to selectingForAsmodeePlayers: {TrackingSelectingForPlayersUtils.SelectingForPlayersDebugString(this)} {LOG_SUFFIX}");
                TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, offenderId, SelectionSource.Timeout);

                mainThread.Run();
            }
        }

        /// <summary>
        /// Folds every player's simultaneous user data into the game state and commits the result
        /// as a standard action. All blobs are parsed first, so a parse failure throws before
        /// selection flags or state change. Next players are those whose IsSelecting text is
        /// non-empty after the actions are applied. Any exception is logged and stops the method
        /// without a commit; steps already done stay done.
        /// </summary>
        private void mergeUserData(List<PlayerPregameData> userData, Int32 overrideId = -1)
        {
            Debug.Log($"{LOG_PREFIX} UserData has {userData?.Count ?? 0} users {LOG_SUFFIX}");

	        var connecting = serverConnection.ConnectionState == ConnectionState.Connecting;

            Debug.Log($"{LOG_PREFIX} Id in UserData " + (userData?.Select(a => a.PlayerId).JoinString() ?? "???"));

            // Records the ids for later inspection only.
            this.debugUserData = userData.Select(data => data.PlayerId).ToList();

            SimultanousGameStateAction[] simActionContainers = new SimultanousGameStateAction[userData.Count];

            try
            {
	            for (Int32 i = 0; i < simActionContainers.Length; i++)
	            {
		            SimultanousGameStateAction simActions = SimultanousGameStateAction.Parser.ParseFrom(userData[i].Data);
		            simActionContainers[i] = simActions;
	            }

	            Debug.Log($"{LOG_PREFIX} mergeUserData clearing selectingForAsmodeePlayers " + TrackingSelectingForPlayersUtils.SelectingForPlayersDebugString(this) + $" {LOG_SUFFIX}");
	            TrackingSelectingForPlayersUtils.ClearSelectingForPlayers(this);

	            // protect against duplicated sim actions
	            // these are allowed to pop in because of the way the server works and how it handles things.
	            // if we haven't committed our action yet, but another player has. we get a double user data request.
	            // we just need to take the subsequent sim actions and apply them to the game state
	            // there is a condition under which this could cause an unexpected crash when we removed the check for a previously added commit.
	            // the condition is this: if we attempt to re-commit for the same action, that the server still thinks we'll need.
	            // but the only way this happens. is if we somehow got out of sync with the server.
	            // so that situation would be corrected at some other point anyway.
	            foreach (SimultanousGameStateAction simActions in simActionContainers)
	            {
		            foreach (String gameAction in simActions.GameActions)
		            {
			            truncatedGameActionMap[gameAction] = convertToFullGameAction(gameAction);
			            // Each simultaneous action joins the shared game-action history in player
			            // order before it is applied locally.
			            currentGameState.GameActions.Add(gameAction);
		            }

		            applyGameActions(simActions.GameActions, 0, simActions.GameActions.Count);
	            }

	            currentGameState.Version++;
	            currentGameState.GeneratedByPlayerId = this.localPlayerId;

	            List<Int32> nextPlayers = this.ironMatch.TurnOrderedPlayers.Where(player => player.GetAttributeValue(IronAttributes.IsSelecting, LocalizableText.Empty) != LocalizableText.Empty)
		            .Select(player => (Int32)player.AccountID._ID).ToList();
	            IEnumerable<Int32> simultaneousPlayers = this.ironMatch.TurnOrderedPlayers.Select(player => (Int32)player.AccountID._ID).Where(id => !nextPlayers.Contains(id));

	            Debug.Log($"{LOG_PREFIX} merge, nextPlayers: {nextPlayers.JoinString()}, connection state {serverConnection.ConnectionState} {LOG_SUFFIX}");

	            if (this.ironMatch.Playmat.GetAttributeValue(IronAttributes.GameOver, false))
	            {
		            // Once the game is over, the local player is named as the only next player so
		            // the commit still has a non-empty list.
		            nextPlayers = new List<Int32> { this.localPlayerId };
	            }
	            else if (nextPlayers.Count == 0)
	            {
		            throw new InvalidOperationException("nextPlayers cannot be zero");
	            }

	            // check if an manual merge should be committed by another player
	            // this is done to prevent duplicated commits from every player might send
	            // so pick a person and have them send it
	            var committingId = overrideId > 0 ? overrideId : this.localPlayerId;

                // A recorded timeout outranks both, so the commit is sent as the timed-out player.
                if (this.timeoutPlayerId != null)
                {
                    committingId = this.timeoutPlayerId.Value;
                    Debug.Log($"{LOG_PREFIX} Setting merge sender id to be {committingId} {accountIdHouseMap[committingId]} timeoutPlayerId {LOG_SUFFIX}");
                }

                this.debugLastTimeoutPlayerId = this.timeoutPlayerId ?? 0;
                this.debugLastMergeSenderId = committingId;
                this.debugNextPlayerIds = nextPlayers.Concat(simultaneousPlayers).ToList();
                this.debugSimultaneousPlayers = nextPlayers.Count > 1 ? nextPlayers : null;
                this.timeoutPlayerId = null;

                this.debugIsSimultaneousAction = this.isSimultaneousAction;
                // The merge closes the simultaneous turn; the server's next request sets the mode
                // again.
                this.isSimultaneousAction = false;
                
                this.currentGameState.NextSimultaneous = nextPlayers.Count > 1;
                this.debugNextSimultaneous = nextPlayers.Count > 1;
                
                var commitPlayerIds = nextPlayers.Concat(simultaneousPlayers).ToList();
                
                var isSimultaneous = nextPlayers.Count > 1;
                var simPlayers = isSimultaneous ? nextPlayers : null;


                var commitAction = new StandardCommitAction(
	                currentGameState.ToByteArray(),
	                commitPlayerIds,
	                nextSimultaneous: isSimultaneous,
	                simultaneousPlayers: simPlayers,
	                idleTime: getIdleTime(),
	                gameWorkflow,
	                standardCommitCallback,
	                gameID._ID,
	                playerId: committingId,
	                turnIndex: currentTurnIndex,
	                pauseTime: getPauseTime());

                queuedStandardCommitActions[currentTurnIndex] = commitAction;
                
                // The pause timer is reset only after getPauseTime has read it for this commit, so
                // the next commit starts from the default.
                this.ironMatch.Playmat.SetAttribute(IronAttributes.PauseTimerAmount, (Int32?)0);

                if (!connecting)
                {
	                commitAction.Commit();
                }
            }
            catch (Exception e)
            {
	            Debug.LogException(e);
            }
        }

        /// <summary>
        /// Applies a state pushed by the server for this game. Only actions beyond the local count
        /// are replayed; for example, 10 local and 13 remote actions replay indexes 10, 11 and 12.
        /// A state with no more actions than the local one is ignored with a warning.
        /// </summary>
        private void gameStateUpdated(Int64 gameId, Int32 playerId, Int32 turnIndex, byte[] state, List<StatusReport.Types.PlayerClock> clock)
        {
            if (this.gameID._ID == gameId)
            {
                // this don't apply if we get this message
                this.isSimultaneousAction = false;

	            Debug.Log($"{LOG_PREFIX} gameStateUpdated for {gameId}, playerId {playerId} {accountIdHouseMap[playerId]}, turnIndex {turnIndex} {LOG_SUFFIX}");
	            
	            IronGameState newState = IronGameState.Parser.ParseFrom(state);
	            
	            /*
	              If local user goes to background they will not be able to receive game updates until they are UI active again
	              This should protect against a scenario where foregrounding your client would apply older game state data due to delays
	              in when the client receives game state updates from the server.
	            */
	            if (currentGameState == null || newState.GameActions.Count > currentGameState.GameActions.Count)
	            {
		            applyGameActions(newState.GameActions, currentGameState?.GameActions.Count ?? 0, newState.GameActions.Count);
		            // Runs before the assignment because it reads the still-current local alliance
		            // state.
		            syncAllianceActionsWithRemoteState(newState);
		            currentGameState = newState;
	            }
	            else
	            {
		            Debug.LogWarning($"{LOG_PREFIX} " + 
		                             $"Ignoring game state version {newState.Version} with {newState.GameActions.Count}, appears older than current version " + 
		                             $"{currentGameState.Version} with {currentGameState.GameActions.Count}");
	            }
            }
        }

        /// <summary>
        /// Called when a standard commit finishes. A failure is only logged. On success a finished
        /// game reports final scores; otherwise pending alliance actions count as committed and are
        /// cleared.
        /// </summary>
        private void standardCommitCallback(ErrorCode? errorCode)
        {
	        if (errorCode != null && errorCode != ErrorCode.Ok)
	        {
		        Debug.LogError($"{LOG_PREFIX} commitActionCallback error {errorCode} {LOG_SUFFIX}");
		        return;
	        }

	        if (this.ironMatch.Playmat.GetAttributeValue(IronAttributes.GameOver, false))
	        {
		        this.sendGameOver();
	        }
	        else
	        {
		        this.uncommittedAllianceActions.Clear();
	        }
        }

        private void simultaneousCommitCallback(ErrorCode? errorCode)
        {
            if (errorCode != null && errorCode != ErrorCode.Ok)
            {
                Debug.LogError($"{LOG_PREFIX} commitActionCallback error {errorCode} {LOG_SUFFIX}");
                return;
            }

            this.uncommittedAllianceActions.Clear();
        }

        /// <summary>
        /// Sends final scores with rank by score, highest first, and ties broken by lower power
        /// first. Ranks never repeat: scores 7 and 7 with power 2 and 4, then 5, give ranks 1, 2
        /// and 3.
        /// </summary>
        private void sendGameOver()
        {
	        Debug.Log($"{LOG_PREFIX} Sending game over message {LOG_SUFFIX}");

	        var scores = new List<FinalScore>();
	        var place = 1;
	        foreach (PlayerEntity x in ironMatch.TurnOrderedPlayers.OrderByDescending(x => x.GetAttributeValue(IronAttributes.Score, 0)).ThenBy(x => x.GetAttributeValue(IronAttributes.Power, 0)))
	        {
		        var score = new FinalScore();
		        score.PlayerId = (Int32)x.AccountID._ID;
		        score.GameRank = place++;
		        score.GameScore = x.GetAttributeValue(IronAttributes.Score, 0);
		        scores.Add(score);
	        }

	        gameWorkflow.GameOver(this.gameOverCallback, this.gameID._ID, scores, null, null);
        }

        /// <summary>
        /// Only live games carry an idle time. An override equal to the default timer value is sent
        /// as 0, and so is any non-live game.
        /// </summary>
        private Int32 getIdleTime()
        {
	        var idleTime = 0;
	        if (this.IsLiveGame)
	        {
		        var overrideTime = ironMatch.Playmat.GetAttributeValue(IronAttributes.IdleTimerOverride, 0);
		        idleTime = overrideTime == MatchTimers.Default ? 0 : overrideTime;
	        }

	        return idleTime;
        }

        /// <summary>
        /// Converts the stored pause amount to whole seconds by rounding up, so 2500 becomes 3. A
        /// stored 0 uses the default pause, and the result is clamped between 0 and the maximum,
        /// with a warning when clamping changes it.
        /// </summary>
        private Int32 getPauseTime()
        {
	        var pauseTime = this.ironMatch.IronPlaymat.GetAttributeValue(IronAttributes.PauseTimerAmount, 0);
	        var appliedPauseTime = pauseTime == 0 ? IronSelectionInfo.DefaultPauseTimer : Convert.ToInt32(Math.Ceiling(pauseTime / 1000.0));
	        var roundedPauseTime = Math.Max(0, Math.Min(IronSelectionInfo.MaxPauseTimer, appliedPauseTime)); // Max amount - 10 * 4 people
	        if (appliedPauseTime != roundedPauseTime)
			{
				Debug.LogWarning($"Tried to add more pause_time ({appliedPauseTime}) than the current maximum {IronSelectionInfo.MaxPauseTimer} allows!");
	        }
	        
	        return roundedPauseTime;
        }

        /// <summary>
        /// Re-sends every queued commit and then asks the server for its state to catch up on
        /// anything missed.
        /// </summary>
        private void handleMidgameReconnect()
        {
	        this.commitQueuedActions();
            this.catchupToLatestGameState();
        }

        private void commitQueuedActions()
        {
            Debug.Log($"{LOG_PREFIX} BEGIN retrying commit of queued actions {LOG_SUFFIX}");

            // Unsubscribes itself first, so a reconnect that waited for authentication runs this
            // only once.
            CoreApplication.Instance.ScalableServerManager.AuthenticationWorkflow.Authenticated -= this.handleMidgameReconnect;

            if (queuedStandardCommitActions.Count > 0)
            {
				foreach (KeyValuePair<Int32, CommitAction> kv in queuedStandardCommitActions)
				{
					Debug.Log($"{LOG_PREFIX} Retrying commit for turnIndex {kv.Value.TurnIndex}, player {kv.Value.PlayerId} {LOG_SUFFIX}");
					// Commits are re-sent as they were built, with no change to their state or
					// turn index.
					kv.Value.Commit();
				}
            }

            if (queuedSimultaneousCommitActions.Count > 0)
            {
				foreach (KeyValuePair<Int32, CommitAction> kv in queuedSimultaneousCommitActions)
				{
					Debug.Log($"{LOG_PREFIX} Retrying SIMULTANEOUS commit for turnIndex {kv.Value.TurnIndex}, player {kv.Value.PlayerId} {LOG_SUFFIX}");
					kv.Value.Commit();
				}
            }
        }

        /// <summary>
        /// Replays the actions the server has beyond the local count and adopts its state and turn
        /// index. Then, if every player has user data and the local player is active, the data is
        /// merged and committed. If it is the local player's turn, that player is prompted instead.
        /// </summary>
        private void catchupToLatestGameState()
        {
            CoreApplication.Instance.ScalableServerManager.GeneralWorkflow.GetGameInformation((errorCode, statusReport) =>
	        {
		        IronGameState newState = IronGameState.Parser.ParseFrom(statusReport.Data);
		        applyGameActions(newState.GameActions, currentGameState.GameActions.Count, newState.GameActions.Count);
		        currentGameState = newState;
		        currentTurnIndex = statusReport.TurnIndex;

		        // check if we're in a simultaneous round with a pending commit
		        if (statusReport.UserData?.Count == statusReport.Players.Count &&
		            statusReport.ActivePlayer == localPlayerId)
		        {
			        mergeUserData(statusReport.UserData.ToList());
		        }
		        else if (statusReport.TurnId == localPlayerId || statusReport.ActivePlayer == localPlayerId)
		        {
			        TrackingSelectingForPlayersUtils.AddSelectingForPlayer(this, statusReport.TurnId, SelectionSource.Request);

			        mainThread.Run();
		        }
	        }, this.GameID._ID);
        }

        /// <summary>
        /// Starts catch-up only after a recorded disconnect. When not yet authenticated, it waits
        /// for the Authenticated event.
        /// </summary>
        private void onConnectedToServer()
        {
	        Debug.Log($"{LOG_PREFIX} connected to server {LOG_SUFFIX}");

	        if (isDisconnected)
	        {
		        var auth = CoreApplication.Instance.ScalableServerManager.AuthenticationWorkflow;
		        if (auth.AuthenticationState != AuthenticationState.Authenticate)
		        {
			        auth.Authenticated += this.handleMidgameReconnect;
		        }
		        else
		        {
			        this.handleMidgameReconnect();
		        }

		        isDisconnected = false;
	        }
        }

        private void onDisconnectFromServer()
        {
	        Debug.Log($"{LOG_PREFIX} disconnected from server {LOG_SUFFIX}");

            isDisconnected = true;
        }

        private void gameOverCallback(ErrorCode? errorCode, List<PlayerRankingUpdate> playerRankingUpdates, List<KarmaUpdate> karmaUpdates)
        {
            Debug.Log($"{LOG_PREFIX} gameOverCallback error {errorCode} {LOG_SUFFIX}");
        }

        private void onErrorRequestReceived(ErrorRequest errorRequest, Int64 id)
        {
            Debug.Log($"{LOG_PREFIX} error request received, code: {errorRequest.Code}, msg: {errorRequest.Msg}");
        }

        /// <summary>
        /// Drops the queued standard commit for the acknowledged turn. If none exists, it tries the
        /// turn before, because an acknowledgement can arrive after the server has already moved
        /// on. For example, an acknowledgement for turn 5 with only turn 4 queued removes turn 4.
        /// </summary>
        private void onActionCommitedRequestReceived(ActionCommitedRequest actionCommitedRequest, Int64 id)
        {
            Debug.Log($"{LOG_PREFIX} action committed request ack turnIndex {actionCommitedRequest.TurnIndex}, id {id}, clearing queued action {LOG_SUFFIX}");

            var turnIndex = actionCommitedRequest.TurnIndex;
            Boolean commitWasRemoved = false;

            // In the case where the game moves to the next turn index too quickly
            // the server commit ack can roll in out of order.
            // what happens is that, after committing to local data, the server responds first by updating
            // the turn index then committing the action
            // since the server has moved ahead

            if (queuedStandardCommitActions.ContainsKey(turnIndex))
            {
            	commitWasRemoved = queuedStandardCommitActions.Remove(turnIndex);
	            Debug.Log($"{LOG_PREFIX} removed standard commit action {turnIndex}, new count {queuedStandardCommitActions.Count} {LOG_SUFFIX}");
            }
            
            if (!commitWasRemoved)
            {
	            // fallbacks
	            if (queuedStandardCommitActions.ContainsKey(turnIndex - 1))
	            {
		            commitWasRemoved = queuedStandardCommitActions.Remove(turnIndex - 1);
		            Debug.Log($"{LOG_PREFIX} removed standard commit action {turnIndex - 1}, new count" + $" {queuedStandardCommitActions.Count} {LOG_SUFFIX}");
	            }
            }

            if (!commitWasRemoved)
	            Debug.Log($"{LOG_PREFIX} we were not expecting a commit for turnIndex" + $" {actionCommitedRequest.TurnIndex} {LOG_SUFFIX}");
        }

        private void onActionRequiredRequestReceived(ActionRequiredRequest actionRequiredRequest, Int64 id)
        {
            Debug.Log($"{LOG_PREFIX} action required request ack turnIndex {actionRequiredRequest.TurnIndex} {LOG_SUFFIX}");
        }

        /// <summary>
        /// A simultaneous acknowledgement is matched by player id, the same key used to queue it.
        /// </summary>
        private void onUserDataUpdatedRequestReceived(UserDataUpdatedRequest userDataUpdatedRequest, Int64 id)
        {
	        Debug.Log($"{LOG_PREFIX} simultaneous commit ack playerId {userDataUpdatedRequest.PlayerId}, id {id}, clearing queued action {LOG_SUFFIX}");
	        var playerId = userDataUpdatedRequest.PlayerId;

	        if (queuedSimultaneousCommitActions.ContainsKey(playerId))
            {
                queuedSimultaneousCommitActions.Remove(playerId);
                Debug.Log($"{LOG_PREFIX} removed simultaneous commit action {playerId}, new count {queuedSimultaneousCommitActions.Count} {LOG_SUFFIX}");
            }
            else
            {
	            Debug.Log($"{LOG_PREFIX} we were not expecting a commit for {playerId} {LOG_SUFFIX}");
            }
        }

        private void onUserDataRequiredRequestReceived(UserDataUpdateRequiredRequest userDataUpdateRequiredRequest, Int64 id)
        {
            Debug.Log($"{LOG_PREFIX} user data required request ack turnIndex {userDataUpdateRequiredRequest.TurnIndex} {LOG_SUFFIX}");
        }

        /// <summary>
        /// Only logs. An acknowledged turn above the local one is reported as a warning, with no
        /// catch-up started here.
        /// </summary>
        private void onGameStateUpdatedRequestReceived(GameStateUpdatedRequest gameStateUpdatedRequest, Int64 id)
        {
	        var ack = gameStateUpdatedRequest.TurnIndex;
	        if (ack > currentTurnIndex)
	        {
		        Debug.LogWarning($"{LOG_PREFIX} we received newer data from our ack that we don't have locally {ack} > {currentTurnIndex}");
	        }
	        Debug.Log($"{LOG_PREFIX} game state updated request ack turnIndex {ack} {LOG_SUFFIX}");
        }

        /// <summary>
        /// The whole presence map is replaced by the one in the event rather than merged.
        /// </summary>
        private void onPlayerPresenceChanged(Dictionary<Int32, GameWorkflow.Presence> playerPresence)
        {
            this.playerPresence = playerPresence;
        }

        /// <summary>
        /// Shortens a serialized action by key replacement. The counter key is shortened in every
        /// action, and the rest depends on the first message type found. Longer keys are replaced
        /// before keys they contain, so SelectionWithTargets and EntityListTargetResponse are
        /// consumed before Selection and EntityList. For example, a key counter becomes ctr.
        /// </summary>
        private String convertToShortGameAction(String action)
        {
	        action = action.Replace(Counter, CounterShortened);

            if (action.Contains(SelectionWithTargets))
            {
                return action.Replace(SelectionWithTargets, SelectionWithTargetsShortened).Replace(EntityListTargetResponse, EntityListTargetResponseShortened).Replace(TargetResponses, TargetResponsesShortened).Replace(Selection, SelectionShortened).Replace(EntityID, EntityIDShortened).Replace(EntityList, EntityListShorted);
            }
            else if (action.Contains(MoveSelection))
            {
                return action.Replace(MoveSelection, MoveSelectionShortened).Replace(Selection, SelectionShortened).Replace(UnitsToMove, UnitsToMoveShortened).Replace(Destination, DestinationShorted);
            }
            else if (action.Contains(GameCustomChoice))
            {
                return action.Replace(GameCustomChoice, GameCustomChoiceShortened);
            }

            return action;
        }

        /// <summary>
        /// Reverses the shortening with the same order of checks, swapping each short key back to
        /// its full name.
        /// </summary>
        private String convertToFullGameAction(String action)
        {
	        action = action.Replace(CounterShortened, Counter);

            if (action.Contains(SelectionWithTargetsShortened))
            {
                return action.Replace(SelectionWithTargetsShortened, SelectionWithTargets).Replace(EntityListTargetResponseShortened, EntityListTargetResponse).Replace(TargetResponsesShortened, TargetResponses).Replace(SelectionShortened, Selection).Replace(EntityIDShortened, EntityID).Replace(EntityListShorted, EntityList);
            }
            else if (action.Contains(MoveSelectionShortened))
            {
                return action.Replace(MoveSelectionShortened, MoveSelection).Replace(SelectionShortened, Selection).Replace(UnitsToMoveShortened, UnitsToMove).Replace(DestinationShorted, Destination);
            }
            else if (action.Contains(GameCustomChoiceShortened))
            {
                return action.Replace(GameCustomChoiceShortened, GameCustomChoice);
            }

            return action;
        }

        /// <summary>
        /// Applies actions at indexes from up to but not including to, in order. Equal bounds apply
        /// nothing. An action missing from the map has its full form rebuilt and cached before it
        /// runs.
        /// </summary>
        private void applyGameActions(IList<String> gameActions, Int32 from, Int32 to)
        {
            for (Int32 i = from; i < to; i++)
            {
                String action = gameActions[i];

                String fullActionString = getFullGameAction(action);

                if (fullActionString == null)
                {
                    fullActionString = convertToFullGameAction(action);
                    truncatedGameActionMap[action] = fullActionString;
                }

                ironMatch.applyGameAction(getFullGameAction(action));
            }
        }

        /// <summary>
        /// Returns null for an action never seen, which applyGameActions treats as the sign to
        /// rebuild the full form.
        /// </summary>
        private String getFullGameAction(String shortAction)
        {
            if (!truncatedGameActionMap.ContainsKey(shortAction))
                return null;

            return truncatedGameActionMap[shortAction];
        }

        /// <summary>
        /// Maps the match's house to the protobuf house value; any unmapped house becomes None.
        /// </summary>
        private static IronCanis.networking.protobuf.House getProtobufHouseForFamilyHouse(FamilyHouses house)
        {
            switch (house)
            {
                case FamilyHouses.Arryn:     return IronCanis.networking.protobuf.House.Arryn;
                case FamilyHouses.Baratheon: return IronCanis.networking.protobuf.House.Baratheon;
                case FamilyHouses.Greyjoy:   return IronCanis.networking.protobuf.House.Greyjoy;
                case FamilyHouses.Lannister: return IronCanis.networking.protobuf.House.Lannister;
                case FamilyHouses.Martell:   return IronCanis.networking.protobuf.House.Martell;
                case FamilyHouses.Stark:     return IronCanis.networking.protobuf.House.Stark;
                case FamilyHouses.Tyrell:    return IronCanis.networking.protobuf.House.Tyrell;
                default:
                    return IronCanis.networking.protobuf.House.None;
            }
        }

        public Int32 GetAllianceStateVersion()
        {
            // Reports 0 when no game state exists yet.
            return this.currentGameState?.AllianceStateVersion ?? 0;
        }

        public IEnumerable<String> GetUncommittedAllianceActions()
        {
            return this.uncommittedAllianceActions;
        }

        /// <summary>
        /// Turns each stored alliance action back into a log message, skipping any that fail to
        /// parse. It returns null, not an empty list, when there is no game state.
        /// </summary>
        public IEnumerable<GameLogMessage> GetAllianceMessages()
        {
	        List<GameLogMessage> msgs = null;

	        if (currentGameState != null)
	        {
		        msgs = new List<GameLogMessage>(currentGameState.AllianceActions.Count);
		        foreach (String action in currentGameState.AllianceActions)
		        {
			        JSON.Deserialize(action, out SerializableAttributes attributes);
			        if (attributes != null) msgs.Add(new GameLogMessage(attributes));
		        }
	        }
            
            return msgs;
        }

        /// <summary>
        /// Request, pact and sent-request events are added as alliance actions. Accept and reject
        /// events remove the alliance actions with the same log id. Any other flavor is ignored.
        /// </summary>
        public void UpdateAllianceActions(GameLogMessage newMessage)
        {
	        switch (newMessage.GetFlavor())
            {
                case "RequestSupport":
                case "RequestAlliance":
                case "SupportPactFormed":
                case "AlliancePactFormed":
                case "SupportPactBroken":
                case "AlliancePactBroken":
                case "SupportRequestSent":
                case "AllianceRequestSent":
                    this.addAllianceAction(newMessage);
                    break;
                case "RejectSupport":
                case "RejectAlliance":
                case "AcceptSupport":
                case "AcceptAlliance":
                    this.removeAllianceActionsWithId(newMessage.GetID());
                    break;
            }
        }

        /// <summary>
        /// Removes pending request and support entries from both the state and the uncommitted
        /// list. Formed and broken alliance pacts are kept. Each entry actually removed from the
        /// state raises the alliance version by one.
        /// </summary>
        public void ClearStaleActions()
        {
            if (this.currentGameState == null)
                return;

            var staleActions = new List<String>(this.currentGameState.AllianceActions.Count);
	        
            for (Int32 i = 0; i < this.currentGameState.AllianceActions.Count; i++)
            {
                var action = this.currentGameState.AllianceActions[i];
                JSON.Deserialize(action, out SerializableAttributes attributes);

                if (attributes != null)
                {
	                attributes.TryGetValue(IronAttributes.GameLogFlavor, out String flavor);
                    switch (flavor)
                    {
                        case "RequestSupport":
                        case "RequestAlliance":
                        case "SupportPactFormed":
                        case "SupportPactBroken":
                        case "SupportRequestSent":
                        case "AllianceRequestSent":
                            staleActions.Add(action);
                            break;
                    }
                }
            }

            for (Int32 i = 0; i < staleActions.Count; i++)
            {
	            this.uncommittedAllianceActions.Remove(staleActions[i]);
	            if (this.currentGameState?.AllianceActions.Remove(staleActions[i]) ?? false)
	            {
		            this.currentGameState.AllianceStateVersion++;
	            }
            }
        }

        /// <summary>
        /// Keeps whichever alliance list has the higher version. When the incoming state's version
        /// is lower, its list and version are overwritten with the local ones. For example, local
        /// version 4 and remote 3 keep the local list; with equal versions the remote list wins.
        /// </summary>
        private void syncAllianceActionsWithRemoteState(IronGameState newState)
        {
            if (this.currentGameState == null)
                return;

            if (newState.AllianceStateVersion < this.currentGameState.AllianceStateVersion)
            {
                newState.AllianceActions.Clear();
                newState.AllianceActions.AddRange(this.currentGameState.AllianceActions);
                newState.AllianceStateVersion = this.currentGameState.AllianceStateVersion;
            }
        }

        /// <summary>
        /// Removes the first alliance action whose log id matches, stopping at that first match. It
        /// is taken out of the uncommitted list, and removing it from the state raises the alliance
        /// version. It needs a current game state.
        /// </summary>
        private void removeAllianceActionsWithId(Int32 id)
        {
            var uncommittedActionsToRemove = new List<String>(this.currentGameState.AllianceActions.Count);
            for (Int32 i = 0; i < this.currentGameState.AllianceActions.Count; i++)
            {
                var action = this.currentGameState.AllianceActions[i];
                JSON.Deserialize(action, out SerializableAttributes attributes);

                if (attributes != null)
                {
	                attributes.TryGetValue(IronAttributes.GameLogID, out Int32? logID);
                    if (id == logID)
                    {
                        uncommittedActionsToRemove.Add(action);
                        if (!this.uncommittedAllianceActions.Contains(action))
                            break;

                        this.uncommittedAllianceActions.Remove(action);
                        break;
                    }
                }
            }

            if (uncommittedActionsToRemove.Any())
            {
                for (Int32 i = 0; i < uncommittedActionsToRemove.Count; i++)
                {
	                var action = uncommittedActionsToRemove[i];
	                var removedFromState = this.currentGameState.AllianceActions.Remove(action);
	                this.uncommittedAllianceActions.Remove(action);
	                if (removedFromState)
	                {
		                this.currentGameState.AllianceStateVersion++;
	                }
                }
            }
        }

        /// <summary>
        /// Adds the serialized message only if the identical string is not already stored, raising
        /// the alliance version and marking it uncommitted until the next successful commit.
        /// </summary>
        private void addAllianceAction(GameLogMessage message)
        {
            String messageSerialized = JSON.ToJSON(message);
            if (!this.currentGameState.AllianceActions.Contains(messageSerialized))
            {
                this.currentGameState.AllianceActions.Add(messageSerialized);
                this.currentGameState.AllianceStateVersion++;
                this.uncommittedAllianceActions.Add(messageSerialized);
            }
        }
	}
}
