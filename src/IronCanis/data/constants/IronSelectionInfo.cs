/*
 * Looks up the idle timer for a selection by its key, which here is written as a fully qualified
 * action type name, and falls back to the match default.
 */
namespace IronCanis.data.constants
{
    using System.Collections.Generic;
    using iron.match;

    public static class IronSelectionInfo
    {
        public const int DefaultPauseTimer = 10;
        public const int MaxPauseTimer = 40;
        /// <summary>
        /// The override is nullable, so an entry can exist without replacing the default timer.
        /// </summary>
        private struct SelectionInfo
        {
            public int? IdleTimerOverride;
        }
        static readonly Dictionary<string, SelectionInfo> SelectionInfoMap = new Dictionary<string, SelectionInfo>
        {
            { "IronCanis.match.actions.OpponentAssignOrders",
                new SelectionInfo() {IdleTimerOverride = MatchTimers.PlanningPhase} }
        };

        /// <summary>
        /// Unknown keys and entries whose override is null both return MatchTimers.Default.
        /// OpponentAssignOrders is the only mapped key, and it gets the planning-phase timer.
        /// </summary>
        public static int getIdleTimerOverride(string selectionKey)
        {
            if (SelectionInfoMap.TryGetValue(selectionKey, out SelectionInfo selectionInfo))
            {
                return selectionInfo.IdleTimerOverride.GetValueOrDefault(MatchTimers.Default);
            }
            return MatchTimers.Default;
        }
    }
}
