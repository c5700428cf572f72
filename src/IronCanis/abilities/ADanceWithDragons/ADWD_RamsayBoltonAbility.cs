/*
 * If the owning player's hand holds a card of the Reek archetype, the host card gets +1 strength
 * and +3 swords until "CombatDone". The hand is matched by archetype ID, so any card of that
 * archetype qualifies. Without such a card, nothing is yielded.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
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
    public class ADWD_RamsayBoltonAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = nameof(ADWD_RamsayBoltonAbility);

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_RamsayBoltonAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        { }

        public ADWD_RamsayBoltonAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        { }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;
            // Each card in hand must carry an ArchID attribute, because its Value is read
            // directly. The first match is enough.
            var reekEntity = player.Hand.Children.FirstOrDefault(child => child.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value == ADWDReek.archID);
            if(reekEntity != null)
            {
                // Both increases end on the same CombatDone event, so they expire together.
                yield return new IncreaseIntAttr(IronAttributes.Strength, 1, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
                // The host card gets +3 swords, separate from its +1 strength.
                yield return new IncreaseIntAttr(IronAttributes.Swords, 3, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
            }
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
