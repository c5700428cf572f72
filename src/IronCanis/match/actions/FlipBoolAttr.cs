/*
 * Sets a nullable bool attribute on the target to a fixed value. Undo sets it to the opposite
 * value.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;

namespace IronCanis.match.actions
{
    public class FlipBoolAttr : Action
    {
        private bool flag;
        private AttributeDefinition<bool?> attr;

        public FlipBoolAttr(AttributeDefinition<bool?> attr, bool flag, Match m) : base(m)
        {
            this.attr = attr;
            this.flag = flag;
        }

        public override IEnumerable<Action> execute()
        {
            yield return new ChangeAttribute<bool?>(attr, flag, Match).Targeting(context.Target);
        }

        /// <summary>
        /// Undo writes !flag, not the value held before execute. A target that was already true
        /// stays true through execute with flag true, then becomes false on undo.
        /// </summary>
        protected override IEnumerable<Action> undo(Context context)
        {
            yield return new ChangeAttribute<bool?>(attr, !flag, Match).Targeting(context.Target);
        }
    }
}
