/*
 * Stores an account ID as the playmat's RetreatPlayer attribute, and undo clears it.
 */
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data.attributes;
using System;
using System.Collections.Generic;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions {
  public class SetRetreatPlayer : Action {
    private AccountID acctID;
    
    public SetRetreatPlayer(AccountID acctID, Match m) : base(m) {
      this.acctID = acctID;
    }

    public override IEnumerable<Action> execute() {
      yield return ActionDecorators.Targeting(new ChangeAttribute<AccountID>(IronAttributes.RetreatPlayer, acctID, Match), Match.Playmat);
    }

    /// <summary>
    /// Undo writes AccountID.Empty instead of the value that was there before execute.
    /// </summary>
    protected override IEnumerable<Action> undo(Context context) {
      yield return ActionDecorators.Targeting(
        new ChangeAttribute<AccountID>(IronAttributes.RetreatPlayer, AccountID.Empty, Match),
        Match.Playmat);
    }
  }
}
