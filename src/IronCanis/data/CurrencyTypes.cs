/*
 * Its single member is set to int.MinValue, the lowest value the underlying int allows.
 */
namespace IronCanis.data
{
    public enum CurrencyTypes
    {
        RMT = -2147483648
    }
}
