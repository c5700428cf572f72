/*
 * Applies only when the card carrying this ability is the defending card in the current combat. It
 * first sends an effect message naming that card, then moves each attacking unit back to the
 * location the attack came from. In any other case it yields nothing.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;

    using Canis.actions;
    using Canis.context;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.utils.ids;
    using Canis.messages.effect;

    using IronCanis.match;
    using IronCanis.match.actions;
    using IronCanis.match.entities;
    using IronCanis.networking.messages.effect;
    using IronCanis.data;
    using IronCanis.data.attributes;

    public class AriannaMartellAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AriannaMartellAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AriannaMartellAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AriannaMartellAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            IronPlaymat pm = (IronPlaymat)this.Match.Playmat;

            CombatInfo combatInfo = pm.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            
            // The check compares against the entity that CombatInfo reports as defending; an
            // attacking or uninvolved card gets no effect.
            if (this.Parent.Parent == combatInfo.GetDefendingCardEntity(match))
            {
                GenericCombatCardEffect effect = new GenericCombatCardEffect
                {
                    entityID = this.Parent.Parent.EntityID
                };

                // The message is yielded before any Move, so it comes first in the sequence.
                yield return ActionDecorators.Send(new EffectPlayed { EffectMessage = effect }, this.Match, true, false);

                // The attacker list is read once. Each unit then gets its own Move, and the
                // attacking-from location is looked up again for every unit.
                List<Entity> attackers = combatInfo.AttackingUnits(this.Match);

                foreach (Entity unit in attackers)
                {
                    yield return new Canis.actions.Move(combatInfo.GetAttackingFromLocationEntity(match), this.Match).Targeting(unit);
                }
            }
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
