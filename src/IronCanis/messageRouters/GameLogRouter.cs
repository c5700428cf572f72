/*
 * Routes messages for one match: an IronGameLogMessage goes to the match's game log manager, and
 * what that manager returns is queued and run on the match's "GameLog" thread. Any other message
 * name is logged as an error and returns false.
 */
using Google.Protobuf.Collections;
using Google.Protobuf;

using Canis;
using Canis.messageRouters;
using Networking;

namespace IronCanis.messageRouters {
    public class GameLogRouter : MessageRouter {
        private readonly MatchThread gameLogThread;

        public GameLogRouter(Match match)
            : base(match) {
            // The "GameLog" thread is looked up once here and reused for every message this router
            // handles.
            this.gameLogThread = match.GetThread("GameLog");
        }

        protected override bool handle(object response, string messageName, Canis.utils.ids.AccountID accountID = null) {
            if (messageName == "IronGameLogMessage") {
                // Assumes the router's match is an IronMatch, and the cast throws if it is not.
                var im = (IronCanis.match.IronMatch)this.match;
                var gameLogMessage = (response as IronCanis.networking.messages.IronGameLogMessage).message;
                this.gameLogThread.PushAction(im.gameLogManager.HandleGameLogMessage(gameLogMessage));
                this.gameLogThread.Run();
                return true;
            }
            else {
                Logging.Debug.LogError("Unrecognized message sent to GameLogRouter: " + messageName);
                return false;
            }
        }
    }
}
