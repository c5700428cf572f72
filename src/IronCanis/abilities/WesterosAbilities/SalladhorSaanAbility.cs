/*
 * Sets Strength to 0 on non-Baratheon ships, but only when the grandparent is the attacking card
 * with attacking support, or the defending card with defending support. If neither holds, nothing
 * is yielded. When the effect applies, it first sends an EffectPlayed message that carries a
 * GenericCombatCardEffect for the grandparent. It then collects non-Baratheon Ship children from
 * the combat zone and from every supporting location on both sides. Each collected ship gets its
 * own SetIntAttr action, tied to CombatDone.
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

    public class SalladhorSaanAbility: IronAbilityDefinition 
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "SalladhorSaanAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public SalladhorSaanAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public SalladhorSaanAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
            var playmat = (IronPlaymat) Match.Playmat;
            
            // The CombatInfo stored on the playmat supplies the attacking and defending cards,
            // both support lists and the combat zone.
            var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            // Filled only inside the branch below. It holds support locations from both sides,
            // whichever side this card is on.
            var supporters = new List<EntityID>();

            // Each side is checked against its own support list. Example: the grandparent is the
            // attacker, AttackingSupport is empty and DefendingSupport has 2 entries; the first
            // clause is false, the second fails because the card is not the defender, so the
            // ability yields nothing.
            if ((Parent.Parent == combatInfo.GetAttackingCardEntity(match) && combatInfo.AttackingSupport.Count > 0) ||
                (Parent.Parent == combatInfo.GetDefendingCardEntity(match) && combatInfo.DefendingSupport.Count > 0))
            {
                var effect = new GenericCombatCardEffect
                {
                    entityID = Parent.Parent.EntityID,
                };
                
                // The message is sent before any strength change, so it goes out only when the
                // condition passed.
                yield return ActionDecorators.Send(new EffectPlayed
                {
                    EffectMessage = effect,
                }, Match, true, false);
                
                // Attacking support is added first, then defending support. Both lists are used in
                // full, not only the supporters of this card's side.
                supporters.AddRange(combatInfo.AttackingSupport.Select(a => a.location));
                supporters.AddRange(combatInfo.DefendingSupport.Select(a => a.location));

                //Also need to reduce strength of all non-Baratheon ships
                var shipsToReduce = combatInfo.GetCombatZoneEntity(match).Children
                    .Where(child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship &&
                                    child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) != FamilyHouses.Baratheon).ToList();

                // Each support location is looked up in Match.Entities, and its children are
                // filtered by the same ship and non-Baratheon test used for the combat zone.
                foreach (var supporterId in supporters)
                {
                    var supporterShips = Match.Entities[supporterId].Children.Where(child =>
                        child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship &&
                        child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) != FamilyHouses.Baratheon).ToList();

                    shipsToReduce.AddRange(supporterShips);
                }

                // Each collected ship gets its own SetIntAttr action. Strength is set to 0 rather
                // than reduced by an amount.
                foreach (var ship in shipsToReduce)
                {
                    yield return ActionDecorators.Until(ActionDecorators.Targeting(
                        new SetIntAttr(IronAttributes.Strength, 0, Match), ship), new Event("CombatDone"));
                }
            }
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
