/*
 * Optionally refreshes supplies, then finds every player in turn order who has supply violations.
 * Each of them gets a SupplyAndReconcile run in parallel through a SimultaneousAction. The
 * selection UI is turned on for all of them before it starts.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using IronCanis.match.entities;

namespace IronCanis.match.actions {
  public class SimultaneousSupplyAndReconcile : Action {
    private readonly bool updateSupplies;
    
    public SimultaneousSupplyAndReconcile(Match m, bool updateSupplies = true) : base(m) {
      this.updateSupplies = updateSupplies;
    }

    public override IEnumerable<Action> execute() {
      if (this.updateSupplies) {
        yield return new UpdateSupplies(this.Match);
      }
      // The enumerators are held unstarted, so SimultaneousAction decides how the player sequences
      // are stepped.
      var actions = new List<IEnumerator<Action>>();
      var playersWithViolations = new List<IronPlayer>(((IronMatch)Match).TurnOrderedPlayers
        .Where(a => a.GetSupplyViolations().Any()));
      // With no violations, nothing is turned on and no simultaneous step is yielded.
      if (!playersWithViolations.Any()) yield break;

      foreach (var v in playersWithViolations) {
        // Each player gets its own selection counter, taken in turn order.
        actions.Add(new SupplyAndReconcile(Match, v, selectionCounter: Match.GetNextSelectionCounter()).GetEnumerator());
      }
      yield return new TurnOnSelections("IronCanis.match.actions.OpponentSupplyAndReconcile", Match, playersWithViolations);
      yield return new SimultaneousAction(actions, Match);
    }
  }
}
