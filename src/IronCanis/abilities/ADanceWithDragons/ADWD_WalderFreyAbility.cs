/*
 * Takes the opposing side's support from third parties and gives it to this card's side. Each
 * supporter of the opponent other than the opponent itself gets a ProvideSupport for this side,
 * and the opponent's support list is cut down to the opponent's own entries. The side index passed
 * to ProvideSupport is 0 when this card attacks and 1 otherwise. CombatInfo is changed in place
 * and written back through ChangeAttribute: once after any redirected support, and again inside a
 * StealSupport sequence after the opposing list is trimmed.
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
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_WalderFreyAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "ADWD_WalderFreyAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_WalderFreyAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public ADWD_WalderFreyAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            var ip = (IronPlaymat)Match.Playmat;
            AccountID opponentAcctID;
            var combatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            var otherSupporters = new List<SupportInfo>();
            var attackerOrDefender = 0;

            // When this card attacks, the opponent is the defender and the defending support is
            // the list taken from; otherwise it is the attacker and attacking support, and the
            // side index becomes 1.
            if (Parent.Parent == combatInfo.GetAttackingCardEntity(match))
            {
                opponentAcctID = combatInfo.Defender;
                otherSupporters = combatInfo.DefendingSupport;
            }
            else
            {
                attackerOrDefender = 1;
                opponentAcctID = combatInfo.Attacker;
                otherSupporters = combatInfo.AttackingSupport;
            }
            // ToList copies the matching entries, so replacing the support list further down does
            // not change this set. Example: defender D supported by D, P2 and P3 leaves P2 and P3
            // here.
            var supportersToUpdate = otherSupporters.Where(support => support.player != opponentAcctID).ToList();
            var triggeredAbility = false;
            foreach (var supporter in supportersToUpdate)
            {
                // Looks up the supporter's area and takes its first Order child, with a missing
                // type counting as None. A supporter with no order there gets no ProvideSupport
                // but is still dropped from the opposing list below.
                var orderSent = Match.Entities[supporter.location].Children.FirstOrDefault(child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
                if (orderSent != null)
                {
                    triggeredAbility = true;
                    yield return new ProvideSupport(Match, attackerOrDefender, orderSent, supporter.player);
                }
            }
            // HasSupportOverrides is set and written here only if at least one support was
            // redirected.
            if (triggeredAbility)
            {
                combatInfo.HasSupportOverrides = true;
                yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combatInfo, Match).Targeting(ip);
            }
            // The literal matches IronSequenceNames.StealSupport but is not tied to it.
            var sn = new SequenceHelper("StealSupport", match);
            yield return sn.Start();
            // Keeps only the opponent's own entries; in the example above the opposing list
            // shrinks to D alone.
            var oppSupport = otherSupporters.Where(support => support.player == opponentAcctID).ToList();
            if (attackerOrDefender == 1)
            {
                combatInfo.AttackingSupport = oppSupport;
            }
            else
            {
                combatInfo.DefendingSupport = oppSupport;
            }
            // This write runs whether or not any support was redirected, so the opposing list is
            // trimmed every time.
            yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combatInfo, Match).Targeting(ip);
            yield return sn.Stop();
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
