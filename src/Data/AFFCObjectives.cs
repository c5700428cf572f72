using Canis.attributes;
using Canis.messages;
using Canis.Objectives;
using Canis.payload;
using Canis.scoring;
using Canis.utils.localization;
using IronCanis.scoringtypes;
using IronCanis.utils.ids;

namespace IronCanis.data
{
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
