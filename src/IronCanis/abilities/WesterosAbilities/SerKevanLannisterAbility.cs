/*
 * Gives 1 Strength to each Lannister footman taking part in the attack, but only when the
 * attacking player's house is Lannister. The static GetFootmen method collects Footman-type,
 * Lannister-house children from the combat zone and from each attacking support location.
 * GetInternalActions calls it once, sends a single EffectPlayed message if the list is non-empty,
 * then yields one Strength increase per footman, tied to CombatDone. Because GetFootmen is static
 * and takes only a Match, it can be called without an ability instance.
 */
namespace IronCanis.abilities.WesterosAbilities 
{
    using math = System.Math;

    using UnityEngine;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;


    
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
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

    public class SerKevanLannisterAbility: IronAbilityDefinition 
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "SerKevanLannisterAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public SerKevanLannisterAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public SerKevanLannisterAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
            // Computed once, so the emptiness check and the loop below see the same list.
            var ourFootmen = GetFootmen(Match);

            // The effect message is sent only when at least one footman was found. With an empty
            // list, the loop after this block also yields nothing.
            if (ourFootmen.Any())
            {
                var effect = new GenericCombatCardEffect
                {
                    entityID = Parent.Parent.EntityID,
                };
                
                yield return ActionDecorators.Send(new EffectPlayed
                {
                    EffectMessage = effect,
                }, Match, true, false);
            }

            // One IncreaseIntAttr per footman. Footmen from the zone and from every support
            // location each get +1.
            foreach (var footman in ourFootmen)
            {
                yield return ActionDecorators.Until(ActionDecorators.Targeting(new IncreaseIntAttr(IronAttributes.Strength, 1, Match),
                    footman), new Event("CombatDone"));
            }
        }

        /// <summary>
        /// Always returns a new list, and never null. The list is empty when there is no combat
        /// info, when the combat info equals CombatInfo.Empty, or when the attacker's house is not
        /// Lannister.
        /// </summary>
        public static List<Entity> GetFootmen(Match m)
        {
            var combatInfo = ((IronPlaymat)m.Playmat).GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            // Guards against both a null value and the CombatInfo.Empty sentinel before any combat
            // entity is read.
            if (combatInfo == null || combatInfo == CombatInfo.Empty)
            {
                return new List<Entity>();
            }

            var supporters = new List<EntityID>();

            // The house is always taken from the attacker, whichever side this ability's card is
            // on. Defending support is never considered.
            var currentPlayer = m.GetPlayerEntity(combatInfo.Attacker);
            var house = currentPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);

            // Example: the attacker is Stark and Lannister footmen defend the zone; the house
            // check fails and an empty list is returned.
            if (house == FamilyHouses.Lannister)
            {
                supporters.AddRange(combatInfo.AttackingSupport.Select(a => a.location));

                var footmenToBoost = combatInfo.GetCombatZoneEntity(m).Children
                    .Where(child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman &&
                                    child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Lannister).ToList();

                foreach (var supporterId in supporters)
                {
                    // Each attacking support location is looked up in m.Entities, and its children
                    // go through the same Footman and Lannister filter as the combat zone.
                    var supporterFootmen = m.Entities[supporterId].Children.Where(child =>
                        child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman &&
                        child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Lannister).ToList();

                    footmenToBoost.AddRange(supporterFootmen);
                }

                return footmenToBoost;
            }

            return new List<Entity>();
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
