/*
 * Runs one of several preset response actions, picked by an index from the context target, after
 * first ending the source player's pending selection.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using gamelib.IronCanis.entities;
using IronCanis.match.entities;
using IronCanis.match.actions;

namespace IronCanis.match.actions
{
    public class IronCustomChoiceActions : global::Canis.actions.Action
    {
        private readonly global::Canis.actions.Action[] responses;
        public IronCustomChoiceActions(global::Canis.Match m, params global::Canis.actions.Action[] responses) : base(m)
        {
            this.responses = responses;
        }

        public override IEnumerable<global::Canis.actions.Action> execute()
        {
            // Yielded before the index is read, so the selection ends even when no response runs.
            yield return global::IronCanis.match.actions.SelectionUpdater.SelectionFinished(((IronPlayer)context.Source.OwningPlayer), Match);
            // An index of -1, or one at or past the end of responses, runs nothing; with 2
            // responses, index 2 does nothing. The chosen response receives this action's context.
            int idx = context.GetTarget<int>();
            if(idx != -1 && idx < responses.Length)
            {
                yield return responses[idx].WithContext(context);
            }
        }
    }
}
