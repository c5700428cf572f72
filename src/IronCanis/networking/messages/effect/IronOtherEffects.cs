/*
 * Declares a non-broadcast effect message that carries one GameLogMessage under the JSON key
 * "message".
 */
using Canis.messages.effect;
using IronCanis.data;
using IronCanis.match;
using Canis.utils.ids;
using Canis.json;
using JsonFx.Json;
using Networking;

namespace IronCanis.networking.messages.effect {
    [DwdJsonMessage(isBroadcast: false)]
    public class GameLogEffectMessage : EffectMessage {
        [JsonName("message")] public GameLogMessage message;
    }
}
