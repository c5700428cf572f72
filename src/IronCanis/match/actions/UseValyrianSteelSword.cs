/*
 * Marks the Valyrian steel sword token as routed, then sets UsedValyiranSteelSword on the
 * playmat's CombatInfo and writes that CombatInfo back with a ChangeAttribute.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.match.entities;
using Canis.entities;
using Canis.json.events;
using Canis.messages;

namespace IronCanis.match.actions
{
	//Used with combat and sets the sword token route to true
    public class UseValyrianSteelSword : Canis.actions.Action
    {
        public UseValyrianSteelSword(Canis.Match m) : base(m) { }

        public override IEnumerable<Canis.actions.Action> execute()
        {
            IronPlaymat ip = ((IronPlaymat)Match.Playmat);

            yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.Routed, true, Match), ip.SwordToken);

            // Reads the current combat info, so only the sword flag changes and the other fields
            // carry over into the write below.
            var ci = ip.GetAttribute(IronAttributes.CombatInfo).Value;

            ci.UsedValyiranSteelSword = true;

            yield return ActionDecorators.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, ci, Match), ip);
        }
    }
}
