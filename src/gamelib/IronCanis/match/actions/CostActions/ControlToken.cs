/*
 * Checks whether a house currently holds the token tied to one influence track, by comparing its
 * player with the match's holder of the sword, the throne or the raven. Execute yields no actions.
 */
using System.Collections.Generic;
using Canis;
using Canis.context;
using Canis.actions;
using IronCanis.data;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class ControlToken : CostAction
    {
        private FamilyHouses house;
        private Tracks track;

        public ControlToken(FamilyHouses house, Tracks track, Canis.Match m) : base(m)
        {
            this.house = house;
            this.track = track;
        }

        public override bool CanBePaid(Context context)
        {
            var match = (IronMatch)Match;
            var player = match.GetPlayerFromHouse(house);
            // Each track maps to one token holder: Fiefdom to the sword, IronThrone to the throne
            // and KingsCourt to the raven. Any other track value never passes.
            switch (track)
            {
                case Tracks.Fiefdom:
                    return player == match.GetValyrianSwordPlayer();
                case Tracks.IronThrone:
                    return player == match.GetIronThronePlayer();
                case Tracks.KingsCourt:
                    return player == match.GetRavenPlayer();
                default:
                    return false;
            }
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
