/*
 * Frame kinds for cards, with implicit values 0 to 4; House is first and so the default.
 */
namespace IronCanis.data
{
    public enum CardFrames
    {
        House,
        Westeros,
        Wildling,
        PublicObjective,
        PrivateObjective
    }
}
