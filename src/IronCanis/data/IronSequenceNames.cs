/*
 * Names for action sequences; each constant's value equals its own name.
 */
namespace IronCanis.data
{
    /// <summary>
    /// As consts, these values are copied into calling code at compile time, so changing one means
    /// rebuilding dependent code. Abilities that pass literals such as RemoveSupport or
    /// StealSupport to SequenceHelper must be kept in step by hand.
    /// </summary>
    public static class IronSequenceNames
    {
        public const string ConsolidatePowerSequence = "ConsolidatePowerSequence";
        public const string DiscardCardsPerEffect = "DiscardCardsPerEffect";
        public const string DrawCardsPerEffect = "DrawCardsPerEffect";
        public const string DrawNewObjectiveCard = "DrawNewObjectiveCard";
        public const string GroupMoveUnits = "GroupMoveUnits";
        public const string KillUnit = "KillUnit";
        public const string OrderReveal = "OrderReveal";
        public const string OrderWaived = "OrderWaived";
        public const string PhaseChange = "PhaseChange";
        public const string PresentCard = "PresentCard";
        public const string PreemptiveRaidWin = "PreemptiveRaidWin";
        public const string PreferencedSequence = "PreferencedSequence";
        public const string RaidOrderDestroyed = "RaidOrderDestroyed";
        public const string RaidPowerSequence = "RaidPowerSequence";
        /// <summary>
        /// Same text the Stannis Baratheon ability passes as a literal.
        /// </summary>
        public const string RemoveSupport = "RemoveSupport";
        public const string ReplaceWinter = "ReplaceWinter";
        public const string RestoreAIAlliances = "RestoreAIAlliances";
        public const string RestoreGameToFixed = "RestoreGameToFixed";
        public const string ScoringObjective = "ScoringObjective";
        /// <summary>
        /// Same text the Walder Frey ability passes as a literal.
        /// </summary>
        public const string StealSupport = "StealSupport";
        public const string TrackPositionDown = "TrackPositionDown";
        public const string TrackPositionUp = "TrackPositionUp";
        public const string TrackSamePosition = "TrackSamePosition";
        public const string VassalAssignmentAlert = "VassalAssignmentAlert";
        public const string WesterosCardPresent = "WesterosCardPresent";
        public const string WildlingIncrement = "WildlingIncrement";
    }
}
