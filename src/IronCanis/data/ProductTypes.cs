/*
 * Product kinds; DLC is the only member, with value 0.
 */
namespace IronCanis.data
{
    public enum ProductTypes
    {
        DLC
    }
}
