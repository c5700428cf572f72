/*
 * Names four sub-phases of the action phase with fixed numbers 0 to 3.
 */
namespace IronCanis.data
{
    public enum ActionSubPhases
    {
        ResolveRaids = 0,
        March = 1,
        ConsolidatePowerTokens = 2,
        Cleanup = 3
    }
}
