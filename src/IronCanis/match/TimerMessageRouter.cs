/*
 * Handles SetTimer and ClearTimer by writing the idle-timer override on the playmat; ClearTimer
 * also zeroes the pause amount.
 */
using System.Collections.Generic;
using Canis;
using Canis.messageRouters;
using Canis.utils.ids;
using IronCanis.data.attributes;
using iron.match;

namespace IronCanis.match
{
    // Sets ("seconds", default MatchTimers.Default) and clears the turn timer kept on the playmat.
    public class TimerMessageRouter : MessageRouter
    {
        public TimerMessageRouter(Match match) : base(match)
        {
        }

        protected override bool handle(object response, string messageName, AccountID accountID = null)
        {
            switch (messageName)
            {
                case "SetTimer":
                    int seconds = MatchTimers.Default;
                    // The "seconds" value counts only as an Int32; JSON reads 5000000000 as Int64
                    // and 1.5 as double, and either falls back to the default.
                    if (response is Dictionary<string, object> message && message.TryGetValue("seconds", out var value) && value is int)
                        seconds = (int)value;
                    match.Playmat.SetAttribute(IronAttributes.IdleTimerOverride, (int?)seconds);
                    return true;
                case "ClearTimer":
                    // Clearing restores the default value instead of removing the attribute.
                    match.Playmat.SetAttribute(IronAttributes.IdleTimerOverride, (int?)MatchTimers.Default);
                    match.Playmat.SetAttribute(IronAttributes.PauseTimerAmount, (int?)0);
                    return true;
                // Other names return false, so the router reports them unhandled.
                default:
                    return false;
            }
        }
    }
}
