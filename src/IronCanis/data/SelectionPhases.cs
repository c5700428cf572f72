/*
 * Selection phase codes held as int constants rather than an enum, so they compare directly with
 * plain ints; None is 0.
 */
namespace IronCanis.data
{
    public static class SelectionPhases
    {
        public const int None = 0;
        public const int Bidding = 1;
        public const int WildlingBidding = 2;
        public const int Mustering = 3;
        public const int WildlingResolution = 4;
    }
}
