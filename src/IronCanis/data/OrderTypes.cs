/*
 * Order kinds with explicit numbers starting at 1.
 */
namespace IronCanis.data
{
    public enum OrderTypes
    {
        ConsolidatePower    = 1,
        March               = 2,
        Defense             = 3,
        Support             = 4,
        Raid                = 5,
        /// <summary>
        /// None is 6 rather than 0, so default(OrderTypes) is not a named member, and Muster
        /// follows it at 7.
        /// </summary>
        None                = 6,
        Muster              = 7
    }
}
