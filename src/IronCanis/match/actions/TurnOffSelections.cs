using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.entities;
using Canis.utils.localization;
using IronCanis.networking.messages.effect;

namespace IronCanis.match.actions {
  /// <summary>
  /// Clears the IsSelecting prompt of the given players, staging each one's pending selections as
  /// it goes.
  /// </summary>
  public class TurnOffSelections : Action {
    private readonly IEnumerable<IronPlayer> forPlayers;

    /// <summary>
    /// The Where is lazy, so players whose IsSelecting is not empty are found when execute runs,
    /// not when the action is built.
    /// </summary>
    public TurnOffSelections(Match m) : base(m) {
      IronMatch im = (IronMatch) this.Match;
      this.forPlayers = im.TurnOrderedPlayers.Where(player =>
        player.GetAttribute(IronAttributes.IsSelecting).Value != LocalizableText.Empty);
    }
    
    public TurnOffSelections(IEnumerable<IronPlayer> players, Match m) : base(m) {
      this.forPlayers = players;
    }

    public override IEnumerable<Action> execute() {
      var im = (IronMatch) this.Match;
      foreach (IronPlayer player in this.forPlayers) {
        // Each player's prompt is cleared before that player's selections are staged, one player
        // at a time.
        yield return ActionDecorators.Targeting(new ChangeAttribute<LocalizableText>(IronAttributes.IsSelecting, LocalizableText.Empty, this.Match), player);
        im.AsmodeeMatch?.StagePendingSelections(player);
      }
    }
  }
}
