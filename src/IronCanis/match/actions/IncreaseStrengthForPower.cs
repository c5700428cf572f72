/*
 * Adds a chosen amount to an entity's strength and removes the same number of power tokens from
 * the entity's owning player, yielding both as child actions. The amount comes from the context
 * target when execute runs. It is kept in a field so that undo reverses the strength change by
 * that same value. Undo yields no action for the power tokens.
 */
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;

namespace IronCanis.match.actions
{
    public class IncreaseStrengthForPower : global::Canis.actions.Action
    {
        private global::Canis.entities.Entity entity;
        private int amount;

        public IncreaseStrengthForPower(global::Canis.entities.Entity ent, global::Canis.Match m) : base(m) { 
            entity = ent;
        }

        public override IEnumerable<global::Canis.actions.Action> execute()
        {
            // Stored in a field rather than a local because undo reads it; if undo ran before
            // execute, the field would still hold 0.
            amount = context.GetTarget<int>();
            yield return new global::Canis.actions.ModifyAttribute(IronAttributes.Strength, amount, Match)
               .Targeting(entity);
            PlayerEntity owner = entity.OwningPlayer;
            yield return new RemovePowerToken(Match, amount)
                .Targeting(owner);
        }

        /// <summary>
        /// Only the strength change is reversed here, using the negated stored amount, e.g. a
        /// stored 3 yields a change of -3.
        /// </summary>
        protected override IEnumerable<global::Canis.actions.Action> undo(global::Canis.context.Context context)
        {
            // we don't reuse get target here so we can be sure we have the same amount as the increment happened with
            yield return new global::Canis.actions.ModifyAttribute(IronAttributes.Strength, -amount, Match)
               .Targeting(entity);
        }
    }
}
