/*
 * Makes the player named as the context's target destroy three units through DestroyUnits, at no
 * cost.
 */
using System;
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
using IronCanis.match.entities;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.targetpickers;
using IronCanis.networking.messages.effect;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities {
    public class MammothRidersAbility1 : IronAbilityDefinition {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "MammothRidersAbility1";
        public override AbilityID GetAbilityID() { return AbilityID; }
        public MammothRidersAbility1(Canis.Match m, string name, PlayerEntity owningPlayer = null)
            : base(m, name, owningPlayer) {}

        public MammothRidersAbility1(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent) {
        }

        /// <summary>
        /// context.Target must be an IronPlayer. Because this is an iterator, any other target
        /// makes the cast throw an InvalidCastException on the first step of enumeration, not at
        /// the call.
        /// </summary>
        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Canis.context.Context context) {
            IronPlayer targetPlayer = (IronPlayer)context.Target;

            //start kill
            yield return new DestroyUnits(Match, 3, targetPlayer);
        }

        public override CostAction Cost(Canis.Match match, Canis.context.Context context) {
            return new NoCostAction(match);
        }
    }
}
