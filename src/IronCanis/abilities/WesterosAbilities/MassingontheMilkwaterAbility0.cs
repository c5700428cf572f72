/*
 * When the target player's discard pile holds any cards, runs ShuffleBackToPile on that discard
 * and the player's hand inside a SequenceHelper sequence. The sequence is tagged with the
 * archetype ID of the ability's grandparent, the player's house, a title, and a prompt naming the
 * player. Its Start is yielded before the move and its Stop after it, so the move falls inside the
 * sequence.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Canis.actions;
using Canis.context;
using Canis.utils;
using Canis.utils.ids;
using Canis.utils.localization;
using Canis.messages.effect;
using Canis.json;
using Canis.entities;
using IronCanis.match.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.archetypes.cardArchs;
using IronCanis.networking.messages.effect;
using Networking.selection.targetresponse;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities {
    public class MassingontheMilkwaterAbility0 : IronAbilityDefinition {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "MassingontheMilkwaterAbility0";
        public override AbilityID GetAbilityID() { return AbilityID; }
        public MassingontheMilkwaterAbility0(Canis.Match m, string name, PlayerEntity owningPlayer = null)
            : base(m, name, owningPlayer) {
        }

        public MassingontheMilkwaterAbility0(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent) {
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Canis.context.Context context) {
            var player = (IronPlayer)context.Target;
            var discard = player.Discard;

            // An empty discard yields nothing, not even the start and stop of the sequence.
            if (discard.Children.Any()) {
                SequenceHelper sh = new SequenceHelper("DrawCardsPerEffect", Match);
                // The archetype ID is read from the ability's grandparent entity, with
                // ArchetypeID.Empty used when that entity has none.
                sh.Has(IronAttributes.ArchID, Parent.Parent.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));
                // The house is passed as a nullable FamilyHouses, falling back to
                // FamilyHouses.None when the player has no House attribute.
                sh.Has(IronAttributes.House, (FamilyHouses?)player.GetAttributeValue(IronAttributes.House, FamilyHouses.None));
                sh.Has(IronAttributes.Description, new LocalizableText("massingonthemilkwater.title"));
                // The [player] placeholder in the prompt text is filled with the player's Name
                // attribute value.
                TextVariables textVariables = new TextVariables().WithObject("[player]", player.GetAttribute(Canis.attributes.TCAttributes.Name).Value);
                sh.Has(IronAttributes.Description2, new LocalizableTextVariables("prompts.returnHouseCards", textVariables));
                yield return sh.Start();
                yield return new ShuffleBackToPile(discard, player.Hand, Match);
                yield return sh.Stop();
            }
        }

        public override CostAction Cost(Canis.Match match, Canis.context.Context context) {
            return new NoCostAction(match);
        }
    }
}
