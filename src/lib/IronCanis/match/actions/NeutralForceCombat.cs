/*
 * Resolves a march into a zone held by a neutral force, keeping its progress in the playmat's
 * CombatInfo attribute. It clears the defender, then runs each neighboring support order: the
 * attacker's own support applies at once, and any other owner is asked whether to support. It then
 * compares attack plus support with the neutral force's Strength and broadcasts the result. On a
 * loss it moves the marching units back, and on either outcome it resets CombatInfo to Empty.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context.targetpickers;
using Canis.messages.effect;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace lib.IronCanis.match.actions
{
    /// <summary>
    /// A march into a neutral force: with its supports the attacker needs at least the force's strength,
    /// else the units go back and the march is not finished.
    /// </summary>
    public class NeutralForceCombat : Action
    {
        private readonly MarchInfo marchInfo;

        public NeutralForceCombat(MarchInfo marchInfo, Match m) : base(m)
        {
            this.marchInfo = marchInfo;
        }

        public override IEnumerable<Action> execute()
        {
            var ip = (IronPlaymat)Match.Playmat;
            var combatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            var zone = combatInfo.GetCombatZoneEntity(Match);

            // no player defends a neutral force
            combatInfo.Defender = null;
            // The changed copy is written back through ChangeAttribute, so later reads of the
            // attribute see Defender as null.
            yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combatInfo, Match).Targeting(ip);

            // For each neighbor that AbleToSupport allows, this takes the first child that is an
            // order including Support. Neighbors with no such order are dropped by the null
            // filter.
            var supportOrders = zone.NeighborEntities()
                .Where(neighbor => ip.AbleToSupport(zone, neighbor))
                .Select(neighbor => neighbor.Children.Find(child => child.IronType() == IronTypes.Order && child.OrderTypes().Contains(OrderTypes.Support)))
                .Where(order => order != null)
                .ToList();
            foreach (var order in supportOrders)
            {
                var player = (IronPlayer)order.OwningPlayer;
                Action support = new ProvideSupport(Match, 0, order, player.AccountID);
                // Another player's support is a choice between ProvideSupport and a NoopAction,
                // wrapped in a SelectionAction addressed to that player.
                if (player.AccountID != combatInfo.Attacker)
                {
                    support = ActionDecorators.Targeting(new CustomChoiceActions(Match, support, new NoopAction(Match)),
                        new SelectedCustomChoice(Match, new LocalizableText("supportAttacker"), new LocalizableText("declineSupport"))
                            .WithSource(order.EntityID).WithPrompt("IronCanis.match.actions.NeutralForceCombat.Support")
                            .WithKind("CustomChoicePick")).WithContext(player);
                    support = new SelectionAction(player, support, "IronCanis.match.actions.CombatResolution.OpponentSupport", Match);
                }
                yield return support;
            }

            // Read again after the yielded support actions, so the score reflects any change they
            // made to the attribute.
            combatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            int attackerScore = combatInfo.GetAttackOrderAndSupportAmt(Match);
            int defenderScore = ip.GetNeutralForce(zone).GetAttributeValue<int>(IronAttributes.Strength, 0);
            // Ties go to the attacker: an attack of 3 against Strength 3 succeeds. A force with no
            // Strength attribute counts as 0, so any attack succeeds against it.
            Succeeded = attackerScore >= defenderScore;

            yield return ActionDecorators.Send(new EffectPlayed
            {
                EffectMessage = new NeutralForceCombatResolutionEffect
                {
                    attackerWins = Succeeded,
                    attackerScore = attackerScore,
                    defenderScore = defenderScore
                }
            }, Match);

            if (!Succeeded)
            {
                // Only marching units still in the zone are moved back to
                // marchInfo.startingRegion.
                foreach (var unit in marchInfo.entities.Where(unit => unit.Parent == zone))
                {
                    yield return new Move(marchInfo.startingRegion, Match).Targeting(unit);
                }
            }

            // Runs on both outcomes, so no combat state is left behind for the next combat.
            yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, CombatInfo.Empty, Match).Targeting(ip);
        }
    }
}
