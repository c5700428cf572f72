/*
 * Adds a fixed amount to an int attribute on the target through ModifyAttribute. Undo subtracts
 * the same amount.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;

namespace IronCanis.match.actions
{
    public class IncreaseIntAttr : Action
    {
        private int amt;
        private Canis.attributes.AttributeDefinition<int?> attr;

        public IncreaseIntAttr(Canis.attributes.AttributeDefinition<int?> attr, int amt, Match m) : base(m)
        {
            this.attr = attr;
            this.amt = amt;
        }

        public override IEnumerable<Action> execute()
        {
            yield return new ModifyAttribute(attr, amt, Match).Targeting(context.Target);
        }

        /// <summary>
        /// Undo applies -amt, so an execute with amt 3 followed by undo leaves a net change of
        /// zero.
        /// </summary>
        protected override IEnumerable<Action> undo(Canis.context.Context context)
        {
            yield return new ModifyAttribute(attr, -amt, Match).Targeting(context.Target);
        }
    }
}
