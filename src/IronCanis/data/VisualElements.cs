/*
 * Identifiers for board visuals such as counts, order groups, muster options, a deck and tracks.
 */
namespace IronCanis.data
{
    /// <summary>
    /// Values are implicit, 0 to 17, so adding a member anywhere but the end renumbers the members
    /// after it.
    /// </summary>
    public enum VisualElements
    {
        Castles,
        Power,
        Supply,
        SupportOrders,
        RaidOrders,
        DefenseOrders,
        ConsolidatePowerOrders,
        MusterOptionUpgradeKnight,
        MusterOptionUpgradeSiegeEngine,
        MusterOptionShip,
        MusterOptionKnight,
        MusterOptionSiegeEngine,
        WesterosDeckThree,
        IronThroneTrack,
        KingsCourtTrack,
        FiefdomTrack,
        WildlingTrack,
        StarPowers
    }
}
