/*
 * Rebuilds the three influence tracks from each house's recorded spot attribute, one track at a
 * time. Each track's token is handed over right after that track is written.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.data;

namespace gamelib.IronCanis.match.actions
{
    public class ReorderTracksAction : Action
    {
        public ReorderTracksAction(Match m)
            : base(m)
        {
        }

        /// <summary>
        /// Updates the order of each track from the current spots and moves each track's token to the player holding it.
        /// </summary>
        public override IEnumerable<Action> execute()
        {
            var im = (IronMatch) Match;
            var ip = (IronPlaymat) Match.Playmat;
            // The track change is yielded before the holder lookup on the next line. A caller that
            // runs each action as it is yielded therefore has the new order in place when the
            // holder is looked up.
            var newIron = ip.GetOrderForAttr(IronAttributes.IronThroneSpot);
            // GetOrderForAttr builds a list of houses from the named spot attribute, and that list
            // replaces the whole track.
            yield return new ChangeAttribute<List<FamilyHouses>>(IronAttributes.IronThroneTrack, newIron, Match).Targeting(ip);
            yield return new Move(im.GetIronThronePlayer(), Match, -1).Targeting(ip.IronThroneToken);
            // Fiefdom and KingsCourt follow the same write-then-move pattern, moving the sword
            // token and the raven token respectively.
            var newFief = ip.GetOrderForAttr(IronAttributes.FiefdomSpot);
            yield return new ChangeAttribute<List<FamilyHouses>>(IronAttributes.FiefdomTrack, newFief, Match).Targeting(ip);
            yield return new Move(im.GetValyrianSwordPlayer(), Match, -1).Targeting(ip.SwordToken);
            var newRaven = ip.GetOrderForAttr(IronAttributes.KingsCourtSpot);
            yield return new ChangeAttribute<List<FamilyHouses>>(IronAttributes.KingsCourtTrack, newRaven, Match).Targeting(ip);
            yield return new Move(im.GetRavenPlayer(), Match, -1).Targeting(ip.RavenToken);
        }
    }
}
