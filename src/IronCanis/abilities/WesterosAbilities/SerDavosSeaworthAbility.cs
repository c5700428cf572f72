/*
 * Checks whether the owning player's discard pile holds a card whose ArchID matches
 * StannisBaratheon.archID. If it does, an EffectPlayed message for the grandparent is broadcast,
 * and the grandparent gains 1 Strength and 1 Swords, each tied to the CombatDone event. With no
 * matching card in the discard, nothing is yielded.
 */
namespace IronCanis.abilities.WesterosAbilities 
{
    using math = System.Math;

    using UnityEngine;

    using System;
    using System.Collections;
    using System.Collections.Generic;


    
    using Canis;
    using Canis.actions;
    using Action = Canis.actions.Action;
    using Canis.attributes;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.events;
    using Canis.json;
    using Canis.json.events;
    using Canis.messages;
    using Canis.messages.effect;
    using Canis.utils;
	using Canis.utils.ids;
    using Canis.utils.localization;
	
    using Canis.context;				 
using gamelib.IronCanis;
using IronCanis.abilities;
using IronCanis.archetypes.cardArchs;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

    public class SerDavosSeaworthAbility: IronAbilityDefinition 
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "SerDavosSeaworthAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public SerDavosSeaworthAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public SerDavosSeaworthAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			var playmat = (IronPlaymat) Match.Playmat;

            // The cast requires the grandparent's owning player to be an IronPlayer.
            var player = (IronPlayer)Parent.Parent.OwningPlayer;

            // Both archetype IDs are cast to TypedID before comparing. Every discard child is read
            // with GetAttribute<ArchetypeID>(ArchID).Value, and the search stops at the first
            // match.
            if (player.Discard.Children.Exists(child => (TypedID)child.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value == (TypedID)StannisBaratheon.archID))
            {
                var effect = new GenericCombatCardEffect
                {
                    entityID = Parent.Parent.EntityID,
                };
                
                // The broadcast comes before the stat changes, and only when the check passed.
                yield return ActionDecorators.Send(new EffectPlayed
                {
                    EffectMessage = effect,
                }, Match, true, false);
                
                // ChainedAction groups the two increases so that a single Targeting aims both at
                // the grandparent. Each increase is wrapped in its own Until with CombatDone.
                yield return ActionDecorators.Targeting(new ChainedAction(Match, 
                    ActionDecorators.Until(new IncreaseIntAttr(IronAttributes.Strength, 1, Match), new Event("CombatDone")),
                    ActionDecorators.Until(new IncreaseIntAttr(IronAttributes.Swords, 1, Match), new Event("CombatDone"))), 
                    Parent.Parent);
            }
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
