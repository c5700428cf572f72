/*
 * Makes each simultaneous wildling loser destroy two units, one player at a time in ascending Iron
 * Throne spot order. The camera is centred on each player's house just before that player's
 * DestroyUnits action.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.utils;
using Canis.utils.ids;
using Canis.messages.effect;
using Canis.json;
using Canis.entities;
using IronCanis.data;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.targetpickers;
using IronCanis.networking.messages.effect;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities {
    public class MammothRidersAbility2 : IronAbilityDefinition {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "MammothRidersAbility2";
        public override AbilityID GetAbilityID() { return AbilityID; }
        public MammothRidersAbility2(Canis.Match m, string name, PlayerEntity owningPlayer = null)
            : base(m, name, owningPlayer) {
        }

        public MammothRidersAbility2(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent) {
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Canis.context.Context context) {
            IronPlaymat playmat = (IronPlaymat)Match.Playmat;
            // Copied to an array before the players are looked up; a missing list gives an empty
            // array and no actions.
            AccountID[] wildlings = playmat.GetAttributeValue(IronAttributes.SimultaneousWildlingLosers, new List<AccountID>()).ToArray();

            // Players lacking an IronThroneSpot sort as spot 0, alongside any player actually at
            // spot 0, and so come first.
            var otherPlayers = wildlings.Select(a => (IronPlayer)Match.GetPlayerEntity(a)).OrderBy(a => a.GetAttributeValue(IronAttributes.IronThroneSpot, 0));

            foreach (var player in otherPlayers) {
                // A player without a House attribute gets FamilyHouses.None for the camera effect.
                var faction = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                yield return new EffectPlayed() { EffectMessage = new GeneralCenterCameraEffect() { house = faction } }.Send(Match, true, false);
                yield return new DestroyUnits(Match, 2, player);
            }
        }

        public override CostAction Cost(Canis.Match match, Canis.context.Context context) {
            return new NoCostAction(match);
        }
    }
}
