/*
 * Sets a nullable int attribute on the context target to a fixed amount. On undo it does not
 * restore the earlier value. Instead it reads the same attribute from the target's archetype,
 * found through its ArchID, and writes that.
 */
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data.attributes;
using System;
using System.Collections.Generic;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions {
  public class SetIntAttr : Action {
    private int amt;
    private AttributeDefinition<int?> attr;

    public SetIntAttr(AttributeDefinition<int?> attr, int amt, Match m) : base(m) {
      this.attr = attr;
      this.amt = amt;
    }

    public override IEnumerable<Action> execute() {
      yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(attr, amt, Match), context.Target);
    }

    protected override IEnumerable<Action> undo(Context context) {
      AttributeValue<ArchetypeID> archID = context.Target.GetAttribute(IronAttributes.ArchID);
      var                    arch   = ((IronMatch)Match).Archetypes;

      // An archetype with no value gives 0. For example, if the archetype holds 2 and execute set
      // 5, undo sets 2 even if the target held 4 before.
      int amt = arch.Get(archID.Value).GetAttributeValue(attr, 0);
      yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(attr, amt, Match), context.Target);
    }
  }
}
