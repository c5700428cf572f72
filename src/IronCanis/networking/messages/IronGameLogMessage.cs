/*
 * Wraps one GameLogMessage under the JSON key "message", and GameLogRouter unwraps it.
 */
using Canis.json;
using Canis.messages;
using IronCanis.match;
using IronCanis.data;
using Networking;
using JsonFx.Json;

namespace IronCanis.networking.messages {
    [DwdJsonMessage(isBroadcast: false)]
    public class IronGameLogMessage {
        [JsonName("message")] public GameLogMessage message;
    }
}
