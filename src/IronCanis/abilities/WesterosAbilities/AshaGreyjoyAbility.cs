/*
 * Gives the card carrying this ability +2 Swords and +1 Fortifications until the CombatDone event.
 * This applies only when the card fights on a side with no support: it is the attacking card with
 * empty AttackingSupport, or the defending card with empty DefendingSupport. When it applies, an
 * effect message naming the card is sent first. Both increases are wrapped in Until, chained, and
 * then targeted at the card.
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
    using Canis.messages.effect;

    using IronCanis.match;
    using IronCanis.match.actions;
    using IronCanis.match.entities;
    using IronCanis.networking.messages.effect;
    using IronCanis.data;
    using IronCanis.data.attributes;

    public class AshaGreyjoyAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AshaGreyjoyAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AshaGreyjoyAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AshaGreyjoyAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            IronPlaymat pm = (IronPlaymat)this.Match.Playmat;

            CombatInfo combatInfo = pm.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            // A card on a side with any support, or a card that is neither the attacking nor the
            // defending card, gets nothing.
            if ((this.Parent.Parent == combatInfo.GetAttackingCardEntity(match) && combatInfo.AttackingSupport.Count == 0) ||
                (this.Parent.Parent == combatInfo.GetDefendingCardEntity(match) && combatInfo.DefendingSupport.Count == 0))
            {
                GenericCombatCardEffect effect = new GenericCombatCardEffect
                {
                    entityID = this.Parent.Parent.EntityID
                };

                yield return ActionDecorators.Send(new EffectPlayed { EffectMessage = effect }, this.Match, true, false);

                // Until ties each bonus to CombatDone. The target is set once on the chain below,
                // not on these two actions.
                var chainAction = ActionDecorators.Until(new IncreaseIntAttr(IronAttributes.Swords, 2, this.Match), new Event("CombatDone"));
                var chainAction2 = ActionDecorators.Until(new IncreaseIntAttr(IronAttributes.Fortifications, 1, this.Match), new Event("CombatDone"));
                
                yield return new ChainedAction(this.Match, chainAction, chainAction2).Targeting(this.Parent.Parent);
            }
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
