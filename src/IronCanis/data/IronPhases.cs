/*
 * Names three game phases with fixed numbers 0 to 2.
 */
namespace IronCanis.data
{
    public enum IronPhases
    {
        Westeros = 0,
        Planning = 1,
        Action = 2
    }
}
