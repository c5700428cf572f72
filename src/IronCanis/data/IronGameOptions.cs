/*
 * Six option-key strings; being const, their values are copied into any code that uses them when
 * it is compiled.
 */
namespace IronCanis.data {
    
    public class IronGameOptions
    {
        public const string Scenario = "scenario";
        public const string LobbySessionID = "lobby_session_id";
        public const string LaunchMethod = "launch_method";
        public const string PlayerClock = "player_clock";
        public const string PrivateMatch = "private_match";
        public const string Observable = "observable";
    }
}
