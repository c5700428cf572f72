/*
 * Gives the owning player three power tokens, but only when the host card is the attacking side's
 * combat card. The combat info is read from the playmat, and the attacker's card entity is
 * compared with the host card. Otherwise nothing is yielded.
 */
using System.Collections.Generic;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace IronCanis.abilities.ADanceWithDragons
{
	public class ADWD_QarltheMaidAbility : IronAbilityDefinition
    {
		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = nameof(ADWD_QarltheMaidAbility);

		public override AbilityID GetAbilityID()
        {
			return AbilityID;
        }

		public ADWD_QarltheMaidAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{}

		public ADWD_QarltheMaidAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The current fight's combat info is stored as an attribute on the playmat.
            CombatInfo combatInfo = ((IronPlaymat)Match.Playmat).GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			// A host card used on the defending side fails this check and earns no tokens.
			if(Parent.Parent == combatInfo.GetAttackingCardEntity(match))
            {
				// The three tokens go to the owner of the host card.
				yield return new GainPowerToken(Match, 3).Targeting(Parent.Parent.OwningPlayer);
			}
		}

		public override AIChoice Evaluate(AIChoiceContext context)
        {
			return base.Evaluate(context);
        }
	}
}
