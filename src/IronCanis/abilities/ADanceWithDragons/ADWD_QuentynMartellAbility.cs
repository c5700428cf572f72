/*
 * Raises the host card's strength by the number of cards in its owner's discard pile, until
 * "CombatDone". With an empty discard pile nothing is yielded, not even the effect message.
 * Otherwise a network-only effect message naming the host card is sent first, and then the single
 * strength increase.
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
using Canis.messages.effect;
using Canis.utils;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace IronCanis.abilities.ADanceWithDragons
{
	public class ADWD_QuentynMartellAbility : IronAbilityDefinition
    {
		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = nameof(ADWD_QuentynMartellAbility);

		public override AbilityID GetAbilityID()
        {
			return AbilityID;
        }

		public ADWD_QuentynMartellAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{}

		public ADWD_QuentynMartellAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;
            // The count is taken when the iterator reaches this line. For example, four discarded
            // cards give +4 strength.
            int discardCount = player.Discard.Children.Count;

			if(discardCount > 0)
            {
                GenericCombatCardEffect gCCEffect = new GenericCombatCardEffect{ entityID = Parent.Parent.EntityID };
                // The effect message names the host card and is sent before the strength change.
                yield return new EffectPlayed
                {
                    EffectMessage = gCCEffect
                }.Send(Match, networkOnly: true);
                // The whole count is applied as one increase that lasts until CombatDone.
                yield return new IncreaseIntAttr(IronAttributes.Strength, discardCount, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
			}
		}

		public override AIChoice Evaluate(AIChoiceContext context)
        {
			return base.Evaluate(context);
        }
	}
}
