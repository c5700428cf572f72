/*
 * Sets the ObjectivesButtonActive attribute on one player to the given enabled value.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions {
  public class ToggleObjectivesButton : Action {
    private readonly IronPlayer playerTarget;
    private readonly bool enabled;
    
    public ToggleObjectivesButton(Match m, IronPlayer playerTarget, bool enabled) : base(m) {
      this.playerTarget = playerTarget;
      this.enabled = enabled;
    }

    public override IEnumerable<Action> execute() {
      yield return ActionDecorators.Targeting(
        new ChangeAttribute<bool?>(IronAttributes.ObjectivesButtonActive, enabled, Match), playerTarget);
    }
  }
}
