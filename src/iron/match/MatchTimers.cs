/*
 * Timer constants: the planning phase gets 180, twice the default of 90.
 */
namespace iron.match
{
    public static class MatchTimers
    {
        public const int Default = 90;
        public const int PlanningPhase = 180;
    }
}
