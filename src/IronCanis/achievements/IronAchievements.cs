
/*
 * Achievement identifiers with explicit numbers.
 */
namespace IronCanis.achievements
{
    /// <summary>
    /// Values run without gaps from 1015 to 1036, and each is set explicitly, so adding or
    /// reordering members does not shift existing numbers.
    /// </summary>
    public enum IronAchievements
    {
        WAR_OF_THE_FIVE_KINGS = 1015,
        OURS_IS_THE_FURY = 1016,
        WE_DO_NOT_SOW = 1017,
        UNBOWED_UNBENT_UNBROKEN = 1018,
        WINTER_IS_COMING = 1019,
        GROWING_STRONG = 1020,
        HEAR_ME_ROAR = 1021,
        DEFENDER_OF_THE_WALL = 1022,
        WHAT_IS_DEAD_MAY_NEVER_DIE = 1023,
        DAGGERS_IN_THE_DARK = 1024,
        KING_IN_THE_NORTH = 1025,
        OATHKEEPER = 1026,
        THE_KRAKENS_GRASP = 1027,
        THE_KINGSROAD = 1028,
        ALLIANCE = 1029,
        BATTERING_CREW = 1030,
        WELL_STOCKED = 1031,
        CONQUEROR = 1032,
        THE_SWIFT = 1033,
        INFLUENTIAL = 1034,
        ROYAL_FLEET = 1035,
        A_LONG_JOURNEY = 1036
    }
}
