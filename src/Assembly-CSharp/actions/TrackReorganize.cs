using Canis;
using Canis.actions;
using IronCanis.data;

namespace IronCanis.match.actions {
  public class TrackReorganize : Action {
    private Tracks track;

    public TrackReorganize(Match m, Tracks track) : base(m) {
      this.track = track;
    }
  }
}
