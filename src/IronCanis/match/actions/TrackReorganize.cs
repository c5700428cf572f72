/*
 * Settles one influence track after bidding. It orders players by bid, from highest to lowest, and
 * keeps their current track position for equal bids. It plays the resolution effect, spends each
 * player's bid in power tokens and writes each player's new spot. If any bids tie, the Iron Throne
 * holder reorders the tied groups. ReorderTracksAction runs last.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.messages.effect;
using gamelib.IronCanis.entities;
using gamelib.IronCanis.match.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.targetpickers;
using IronCanis.networking.messages.effect;

namespace IronCanis.match.actions {
  public class TrackReorganize : Action {
    private Tracks track;

    public TrackReorganize(Match m, Tracks track) : base(m) {
      this.track = track;
    }

    public override IEnumerable<Action> execute() {
      var im = (IronMatch) Match;
      // Any track other than Iron Throne or King's Court uses the Fiefdom spot.
      var spot = track == Tracks.IronThrone ? IronAttributes.IronThroneSpot : track == Tracks.KingsCourt ? IronAttributes.KingsCourtSpot : IronAttributes.FiefdomSpot;

      // highest bid first; tied players keep their order on the track until the Iron Throne holder breaks the tie
      var ordered = im.TurnOrderedPlayers.OrderByDescending(p => p.GetAttributeValue(IronAttributes.BidAmount, 0)).ThenBy(p => p.GetAttributeValue(spot, 0)).ToList();
      // GroupBy keeps the order in which keys first appear, so the groups follow the descending
      // bids. For example, bids 5, 3, 3, 0 give [[a], [b, c], [d]].
      var bids = ordered.GroupBy(p => p.GetAttributeValue(IronAttributes.BidAmount, 0)).Select(g => g.Select(p => p.EntityID).ToList()).ToList();
      // One group of two or more players is enough to need a tiebreak.
      var isTiebreak = bids.Any(tied => tied.Count > 1);

      yield return new EffectPlayed() {
        EffectMessage = new BiddingResolutionEffect() {
          track = track,
          orderedHouses = ordered.Select(p => new BidAmount(p.House(), p.GetAttributeValue(IronAttributes.BidAmount, 0))).ToList(),
          willHaveTiebreak = isTiebreak
        }
      }.Send(Match);

      foreach (var p in ordered) {
        yield return new RemovePowerToken(Match, p.GetAttributeValue(IronAttributes.BidAmount, 0)).Targeting(p);
        // The spot is the 0-based index in the ordered list, so it is written before any tiebreak.
        yield return new ChangeAttribute<int?>(spot, ordered.IndexOf(p), Match).Targeting(p);
      }

      // Only on a tie does the Iron Throne holder pick, with the selection UI shown around the
      // picker.
      if (isTiebreak) {
        var player = im.GetIronThronePlayer();
        var picker = new ReorderPicker(bids, Match).WithKind("BreakTies" + track)
          .WithPrompt("IronCanis.match.actions.BreakTies" + track)
          .WithContext(player);
        yield return SelectionUpdater.MakesSelection(player, "IronCanis.match.actions.OpponentBreakTies", Match);
        // The reordered groups from the picker are applied to the same spot attribute.
        yield return new UpdateTiesBasedOnPlayer(spot, Match).Targeting(picker);
        yield return SelectionUpdater.SelectionFinished(player, Match);
      }

      yield return new ReorderTracksAction(Match);
    }
  }
}
