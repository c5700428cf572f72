/*
 * Timing slots for house card abilities.
 */
namespace IronCanis.data.attributes
{
    /// <summary>
    /// None is listed last with value 9, so the default value 0 is WinCombat, not None.
    /// </summary>
    public enum HouseCardAbilities
    {
        WinCombat,
        LoseCombat,
        PostCardsChosen,
        AfterCombat,
        ImmediateChosenAction,
        PreFlipAction,
        ObjectiveScoreAction,
        CancelIgnore,
        AfterDiscardCombat,
        None
    }
}
