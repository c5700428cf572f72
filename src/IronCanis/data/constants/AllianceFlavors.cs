/*
 * Message flavor names for alliance and support requests, responses and pacts; each value equals
 * its constant's name.
 */
namespace IronCanis.data.constants
{
    /// <summary>
    /// Constants come in alliance and support pairs: request sent, rejected and accepted; request,
    /// accept and reject; pact formed and broken. Two threat warnings complete the set, one for a
    /// house and one for a region. As consts, they are copied into callers at compile time.
    /// </summary>
    public static class AllianceFlavors
    {
        public const string AllianceRequestSent = "AllianceRequestSent";
        public const string SupportRequestSent = "SupportRequestSent";
        public const string AllianceRequestRejected = "AllianceRequestRejected";
        public const string AllianceRequestAccepted = "AllianceRequestAccepted";
        public const string SupportRequestRejected = "SupportRequestRejected";
        public const string SupportRequestAccepted = "SupportRequestAccepted";
        public const string RequestAlliance = "RequestAlliance";
        public const string RequestSupport = "RequestSupport";
        public const string WarnOfThreatHouse = "WarnOfThreatHouse";
        public const string WarnOfThreatRegion = "WarnOfThreatRegion";
        public const string AlliancePactFormed = "AlliancePactFormed";
        public const string SupportPactFormed = "SupportPactFormed";
        public const string AlliancePactBroken = "AlliancePactBroken";
        public const string SupportPactBroken = "SupportPactBroken";
        public const string AcceptAlliance = "AcceptAlliance";
        public const string RejectAlliance = "RejectAlliance";
        public const string AcceptSupport = "AcceptSupport";
        public const string RejectSupport = "RejectSupport";
    }
}
