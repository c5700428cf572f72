/*
 * Tags for objective conditions, from holding the most of an area or unit kind to owning a token.
 */
using Canis.attributes;
using Canis.messages;
using Canis.utils.localization;

namespace IronCanis.data
{
    /// <summary>
    /// Members have implicit values 0 to 12 in listed order, so inserting one shifts every later
    /// value.
    /// </summary>
    public enum AFFCObjectiveTags
    {
        MostCastles,
        MostStrongholds,
        MostKnights,
        MostShips,
        MostLand,
        MostSeas,
        MostPorts,
        HighSupply,
        HighPower,
        OwnValyrianSteelBlade,
        OwnMessengerRaven,
        OwnIronThrone,
        HomeAreaSteal
    }
}
