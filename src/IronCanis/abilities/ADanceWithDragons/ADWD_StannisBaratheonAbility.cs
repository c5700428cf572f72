/*
 * When this card's side in the current combat has no support, removes every Support order from the
 * areas next to the combat zone, whoever placed them. The removals are bracketed by a sequence
 * named RemoveSupport, which is started and stopped even when nothing is removed. AI evaluation
 * falls back to the base definition.
 */
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using gamelib.IronCanis.match.actions;
using gamelib.IronCanis.entities;
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_StannisBaratheonAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "ADWD_StannisBaratheonAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_StannisBaratheonAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public ADWD_StannisBaratheonAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            var ip = (IronPlaymat)Match.Playmat;
            var combatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            // The literal matches IronSequenceNames.RemoveSupport but is not tied to it.
            var sn = new SequenceHelper("RemoveSupport", match);
            yield return sn.Start();
            // Checks the side this card is on: attacking card with an empty AttackingSupport list,
            // or defending card with an empty DefendingSupport list. A card matching neither
            // entity removes nothing.
            if ((Parent.Parent == combatInfo.GetAttackingCardEntity(match) && combatInfo.AttackingSupport.Count == 0) || (Parent.Parent == combatInfo.GetDefendingCardEntity(match) && combatInfo.DefendingSupport.Count == 0))
            {
                // Collects children of neighboring areas whose order types include Support;
                // ToArray fixes the list before any removal is yielded, so later changes cannot
                // alter which orders are visited.
                var supportOrders = combatInfo.GetCombatZoneEntity(match).NeighborEntities().SelectMany(neighbor => neighbor.Children.Where(child => child.OrderTypes().Contains(OrderTypes.Support))).ToArray();
                foreach (var source in supportOrders)
                {
                    yield return new RemoveSupportOrder(Match).Targeting(source);
                }
            }
            yield return sn.Stop();
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
