/*
 * Holds dotted string keys for match prompts, grouped under action phase, combat resolution and
 * the feast-for-crows steps. Most prompts come as a pair: one key for the acting player and an
 * Opponent variant. Because these are const fields, C# copies each value into every compiled
 * caller, so a changed value only takes effect once the code that uses it is rebuilt.
 */
namespace IronCanis.data.constants
{
    public static class IronLocConstants
    {
        public const string OpponentAssignOrders = "IronCanis.match.actions.OpponentAssignOrders";
        public const string RaidChoice = "IronCanis.match.actions.ActionPhase.RaidChoice";
        public const string OpponentRaidChoice = "IronCanis.match.actions.ActionPhase.OpponentRaidChoice";
        public const string ChooseOrderToConsolidate = "IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate";
        /// <summary>
        /// Unlike the other opponent keys, this one appends a .Opponent segment to its local
        /// counterpart's full key instead of prefixing Opponent to the last segment.
        /// </summary>
        public const string OpponentChooseOrderToConsolidate = "IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate.Opponent";
        public const string CombatCardChoice = "IronCanis.match.actions.CombatResolution.CardChoice";
        public const string CombatOpponentCardChoice = "IronCanis.match.actions.CombatResolution.OpponentCardChoice";
        public const string CombatSupport = "IronCanis.match.actions.CombatResolution.Support";
        public const string CombatSupportSelf = "IronCanis.match.actions.CombatResolution.SupportSelf";
        public const string CombatUseSword = "IronCanis.match.actions.CombatResolution.UseSword";
        /// <summary>
        /// Shares the UseSword segment with CombatUseSword but sits one level deeper under Tides,
        /// so the two values stay distinct.
        /// </summary>
        public const string CombatTidesUseSword = "IronCanis.match.actions.CombatResolution.Tides.UseSword";
        public const string CombatOpponentUseSword = "IronCanis.match.actions.CombatResolution.OpponentUseSword";
        public const string CombatSpotToRetreatTo = "IronCanis.match.actions.CombatResolution.SpotToRetreatTo";
        /// <summary>
        /// Three retreat keys exist (own, other player, opponent), and each must remain a different
        /// string.
        /// </summary>
        public const string CombatSpotToRetreatToOtherPlayer = "IronCanis.match.actions.CombatResolution.SpotToRetreatToOtherPlayer";
        public const string CombatOpponentSpotToRetreatTo = "IronCanis.match.actions.CombatResolution.OpponentSpotToRetreatTo";

        public const string FeastForCrowsSetup = "IronCanis.match.actions.FeastForCrows.FeastForCrowsSetup";
        public const string OpponentFeastForCrowsSetup = "IronCanis.match.actions.FeastForCrows.OpponentFeastForCrowsSetup";
        public const string ChoosePrivateObjectiveToScore = "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore";
        /// <summary>
        /// Extends the ChoosePrivateObjectiveToScore key by one segment; the two values are still
        /// separate strings.
        /// </summary>
        public const string ChoosePrivateObjectiveToScoreNoTargets = "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore.NoTargets";
        public const string OpponentChoosePrivateObjectiveToScore = "IronCanis.match.actions.FeastForCrows.OpponentChoosePrivateObjectiveToScore";
    }
}
