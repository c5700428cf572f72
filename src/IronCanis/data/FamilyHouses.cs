/*
 * Houses, plus None, Vassal and NeutralForce; None is 0 and so is the default value.
 */
namespace IronCanis.data
{
    public enum FamilyHouses
    {
        None,
        Stark,
        Tyrell,
        Lannister,
        Martell,
        Greyjoy,
        Baratheon,
        Arryn,
        Vassal,
        NeutralForce
    }
}
