/*
 * Moves a card of the Ramsay Bolton archetype from the owning player's discard pile back to their
 * hand. Only the first matching card is moved, and nothing is yielded when none is found.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils;
using Canis.utils.ids;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_ReekAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = nameof(ADWD_ReekAbility);

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_ReekAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        { }

        public ADWD_ReekAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        { }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;
            // Each discarded card must carry an ArchID attribute. If two matching cards are in the
            // discard pile, only the first one found is returned.
            Entity ramsayEntity = player.Discard.Children.FirstOrDefault(child => child.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value == ADWDRamsayBolton.archID);
            if(ramsayEntity != null)
            {
                // The Move action targets the found card and uses the player's hand as its
                // destination.
                yield return new Move(player.Hand, Match, -1).Targeting(ramsayEntity);
            }
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
