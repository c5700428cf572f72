/*
 * Sets the playmat's Restore attribute to true. The change is wrapped in a named sequence, so it
 * sits between the helper's start and stop actions.
 */
using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.context;
using Canis.actions;
using Canis.entities;
using IronCanis.data.attributes;
using IronCanis.match.entities;


namespace gamelib.IronCanis.match.actions
{
    public class RestoreGameToFixed : Action
    {
        public RestoreGameToFixed(Match m)
            : base(m)
        {
        }

        /// <summary>
        /// Flags the game state on the playmat as restored
        /// </summary>
        public override IEnumerable<Action> execute()
        {
            var sh = new SequenceHelper("RestoreGameToFixed", Match);
            yield return sh.Start();
            // The attribute is a nullable bool, and this action only ever sets it to true.
            yield return new ChangeAttribute<bool?>(IronAttributes.Restore, true, Match).Targeting(Match.Playmat);
            yield return sh.Stop();
        }
    }
}
