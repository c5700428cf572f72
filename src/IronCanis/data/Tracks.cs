/*
 * Board tracks with implicit values 0 to 3; Ser Gerris passes the first three to
 * ChangePositionOnTrack.
 */
namespace IronCanis.data
{
    public enum Tracks
    {
        IronThrone,
        KingsCourt,
        Fiefdom,
        Wildling
    }
}
