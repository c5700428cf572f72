/*
 * Kinds of board entities: areas, units, tokens and orders.
 */
namespace IronCanis.data
{
    /// <summary>
    /// Numbers are explicit, 0 to 15. None is 0 and serves as the fallback when an entity has no
    /// IronType attribute, which the abilities' Footman and Order checks depend on.
    /// </summary>
    public enum IronTypes
    {
        None         = 0,
        Port         = 1,
        Castle       = 2,
        Stronghold   = 3,
        Land         = 4,
        Sea          = 5,
        Garrison     = 6,
        Footman      = 7,
        Ship         = 8,
        Knight       = 9,
        SiegeEngine  = 10,
        Power        = 11,
        NeutralForceToken = 12,
        Order = 13,
        Wildfire = 14,
        TidesOfBattle = 15
    }
}
