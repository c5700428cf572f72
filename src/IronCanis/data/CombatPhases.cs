/*
 * Steps of a combat in listed order.
 */
namespace IronCanis.data
{
    public enum CombatPhases
    {
        /// <summary>
        /// Numbering starts at 1, so the phases run 1 to 9 and the default value 0 matches no named
        /// member.
        /// </summary>
        None = 1,
        Initiated,
        ChoosingSupports,
        ChoosingHouseCards,
        HouseCardAbilitiesRunning,
        TidesOfBattleCardsAndChoice,
        ValyrianSteelChoice,
        Resolution,
        Retreat
    }
}
