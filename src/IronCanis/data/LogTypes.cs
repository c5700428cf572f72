/*
 * Log entry kinds, numbered explicitly from None at 0 to Notification at 4.
 */
namespace IronCanis.data
{
    public enum LogTypes
    {
        None        = 0,
        History     = 1,
        Public      = 2,
        Private     = 3,
        Notification= 4
    }
}
