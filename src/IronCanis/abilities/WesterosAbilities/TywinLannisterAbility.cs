/*
 * Resolves by yielding one GainPowerToken action of 2, aimed at the owning player of this
 * ability's card, found through Parent.Parent.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace IronCanis.abilities.WesterosAbilities
{
    public class TywinLannisterAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, giving this class its own ID.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "TywinLannisterAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return TywinLannisterAbility.AbilityID;
        }

        public TywinLannisterAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public TywinLannisterAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The amount is fixed at 2. The target is the card's owning player, not the player
            // passed in context.
            yield return new GainPowerToken(this.Match, 2).Targeting(this.Parent.Parent.OwningPlayer);
        }
        
        /// <summary>
        /// Only defers to the base class evaluation.
        /// </summary>
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
