/*
 * Lets the player in the context take one card of their choice out of their discard pile via
 * ReturnToHand with the MammothRiders archetype ID. It yields nothing when the game is over or the
 * discard is empty. The discard cards' attributes are revealed in the selection request so the
 * player can see what they are choosing from.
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
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.targetpickers;
using IronCanis.archetypes.cardArchs;
using IronCanis.networking.messages.effect;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities {
    public class MammothRidersAbility0 : IronAbilityDefinition {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "MammothRidersAbility0";
        public override AbilityID GetAbilityID() { return AbilityID; }
        public MammothRidersAbility0(Canis.Match m, string name, PlayerEntity owningPlayer = null)
            : base(m, name, owningPlayer) {
        }

        public MammothRidersAbility0(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent) {
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Canis.context.Context context) {
            // Checked first so that a finished game never produces a prompt.
            if (match.Playmat.GetAttributeValue(IronAttributes.GameOver, false)) {
                yield break;
            }
            var player = (IronPlayer)context.Target;
            var discard = player.Discard;
            // The selection below demands exactly one card, which an empty discard cannot supply,
            // so the ability stops early.
            if (discard.Children.Count <= 0) {
                yield break;
            }
            Action returnCards;
            returnCards = new ReturnToHand(Match, MammothRiders.archID)
                .Targeting((TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses>)new SelectTargetsFrom(new Dictionary<Canis.utils.ids.EntityID, Networking.selection.targetinformation.TargetInformation[]>(){
                        {((Entity)player).EntityID,
                            new Networking.selection.targetinformation.TargetInformation[]{
                                new Networking.selection.targetinformation.RevealEntityListTargetInformation() {
                                    ValidTargets = discard.Children.Select(a => a.EntityID).ToArray(),
                                    RevealEntities = discard.Children.ToDictionary(entity => entity.EntityID, entity => new Canis.attributes.ReadOnlyAttributes(entity.SerializeAttributes())),
                                    NumberToSelect = 1,
                                    MinimumToSelect = 1,
                                    TargetPrompt = new LocalizableTextVariables("IronCanis.abilities.WesterosAbilities.MammothRidersAbility0")
                                }
                            } } },
                        Match,
                        false,
                        true,
                        true)
                        .WithPrompt("")
                        .WithContext(player)
                    );

            // The target player makes the choice, and ReturnToHand acts on whichever card they
            // pick.
            yield return new SelectionAction(player, returnCards, "IronCanis.abilities.WesterosAbilities.OpponentMammothRidersAbility0", Match);
        }

        public override CostAction Cost(Canis.Match match, Canis.context.Context context) {
            return new NoCostAction(match);
        }
    }
}
