/*
 * Updates the phase stored in the playmat's combat info, then yields one ChangeAttribute that
 * carries the same modified info object.
 */
using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.context;
using Canis.actions;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using IronCanis.data;

namespace gamelib.IronCanis.match.actions
{
    public class SetCombatPhase : Action
    {
        CombatPhases combatPhase;

        public SetCombatPhase(CombatPhases cp, Match m)
            : base(m)
        {
            combatPhase = cp;
        }

        public override IEnumerable<Action> execute()
        {
            var playmat = (IronPlaymat) Match.Playmat;
            var combat = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            // The phase is written onto the fetched info before the change is yielded. Combat info
            // must already exist here, because, unlike RemoveSupportOrder, this code does not
            // check it for null.
            combat.combatPhase = combatPhase;

            yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combat, Match).Targeting(playmat);
        }
    }
}
