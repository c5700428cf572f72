/*
 * Shows a Westeros card by setting the playmat's ActiveWesterosCard attribute to the given value.
 * It first requests two seconds of animation time, and the change is made inside a named sequence.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using IronCanis.achievements;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.data.attributes;

namespace gamelib.IronCanis.match.actions
{
    public class WesterosCardPresent: Action
    {
        /// <summary>
        /// The value is nullable, so null can be written to the attribute as well as a card value.
        /// </summary>
        private readonly int? value;

        public WesterosCardPresent(int? pValue, Match m)
            : base(m)
        {
            value = pValue;
        }

        public override IEnumerable<Action> execute()
        {
            var ip = (IronPlaymat) Match.Playmat;
            yield return AddTimeForAnimations.FromSeconds(2, Match);
            var sh = new SequenceHelper("WesterosCardPresent", Match);
            yield return sh.Start();
            yield return new ChangeAttribute<int?>(IronAttributes.ActiveWesterosCard, value, Match).Targeting(ip);

            yield return sh.Stop();
        }
    }
}
