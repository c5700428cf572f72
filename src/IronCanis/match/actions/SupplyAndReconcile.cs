using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;

namespace IronCanis.match.actions {
  /// <summary>
  /// Keeps prompting the player to discard pieces until they have no supply violations left.
  /// </summary>
  public class SupplyAndReconcile : Action {
    private IronPlayer player;
    // this Action for multiple players can be called in series or in parallel.
    // If it's in series we don't unlock the next player but we do need to lock the action being taken.
    private bool simultaneous;
    private readonly int? selectionCounter;

    public SupplyAndReconcile(Match m, IronPlayer player, bool simultaneous = true, int? selectionCounter = null) : base(m) {
      this.player = player;
      this.simultaneous = simultaneous;
      this.selectionCounter = selectionCounter;
    }

    public override IEnumerable<Action> execute() {
        Entity[] discardSupply = this.player.GetSupplyViolations().ToArray();
        while (discardSupply.Any()) {
          TargetPicker<EntityIDTargetResponses> picker = new SelectTargetsFrom(player.GetReconcileChoices(discardSupply), Match, false, true).WithKind("PickLocationsToReconcile")
            .WithPrompt("IronCanis.match.actions.SupplyAndReconcile");
          if (selectionCounter != null) {
            picker = picker.WithSelectionCounter((int)selectionCounter);
          }
          // WithContext returns a wider type, so the result is cast back to keep the typed picker.
          picker = (TargetPicker<EntityIDTargetResponses>)picker.WithContext(player);
          foreach (Action act in ActionDecorators.Targeting(new DiscardChosenPiece(Match),
            picker)) {
            yield return act;
          }
          // Violations are recomputed after each discard, because one discard may settle several
          // of them, or too few.
          discardSupply = this.player.GetSupplyViolations().ToArray();
        }
      // Only parallel runs mark this player's selection finished. A run in series leaves moving on
      // to the next player to the caller.
      if (simultaneous) {
        yield return SelectionUpdater.SelectionFinished(player, Match);
      }
    }
  }
}
