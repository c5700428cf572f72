/*
 * Cancels the printed strength of the opposing card in the current combat. It finds the card on
 * the other side from the one carrying this ability and looks up that card's archetype. It then
 * lowers the card's Strength by the archetype's printed Strength until CombatDone.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;

    using Canis.actions;
    using Canis.context;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.events;
    using Canis.utils.ids;

    using IronCanis.match;
    using IronCanis.match.entities;
    using IronCanis.data;
    using IronCanis.data.attributes;
    using IronCanis.match.actions;

    public class BalonGreyjoyAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "BalonGreyjoyAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public BalonGreyjoyAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public BalonGreyjoyAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            IronMatch im = (IronMatch)this.Match;

            IronPlaymat pm = (IronPlaymat)this.Match.Playmat;

            CombatInfo combatInfo = pm.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            Entity combatAttacker = combatInfo.GetAttackingCardEntity(match);
            // A carrying card that is not the attacker is treated as the defender, so the attacker
            // becomes the opponent.
            Entity opponentCard = (this.Parent.Parent == combatAttacker) ? combatInfo.GetDefendingCardEntity(match) : combatAttacker;

            ArchetypeID archID = opponentCard.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;

            // The amount comes from the archetype, not the card, so bonuses already on the card
            // remain. For example, a card at Strength 4 from a printed 3 gets -3 and is left at 1.
            // A missing Strength reads as 0.
            int opponentPrintedStrength = im.Archetypes.Get(archID).GetAttributeValue<int>(IronAttributes.Strength, 0);

            yield return ActionDecorators.Until(new IncreaseIntAttr(IronAttributes.Strength, -opponentPrintedStrength, this.Match).Targeting(opponentCard), new Event("CombatDone"));
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
