/*
 * During a combat, gives +1 Strength to each Greyjoy ship on the attacking side, until a
 * CombatDone event. This only happens when the attacker's House attribute is Greyjoy. GetShips
 * finds those ships from the playmat's CombatInfo. GetInternalActions sends one EffectPlayed
 * message for this card when any are found, then yields one strength boost per ship. When no ships
 * are found, nothing is sent or yielded.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages;
using Canis.messages.effect;
using Canis.utils;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace IronCanis.abilities.WesterosAbilities
{
    public class VictarionGreyjoyAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, so GetAbilityID returns this class's own ID.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "VictarionGreyjoyAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return VictarionGreyjoyAbility.AbilityID;
        }

        public VictarionGreyjoyAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public VictarionGreyjoyAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            List<Entity> ourShips = GetShips(this.Match);
            // The effect message is sent once, before the boosts, and only when at least one ship
            // qualifies. Its entityID is the card entity that holds this ability.
            if (ourShips.Any())
            {
                GenericCombatCardEffect info = new GenericCombatCardEffect
                {
                    entityID = this.Parent.Parent.EntityID
                };
                yield return ActionDecorators.Send(new EffectPlayed
                {
                    EffectMessage = info
                }, this.Match, true, false);
            }

            // Example: two qualifying ships in the combat zone and one in a supporting area give
            // three IncreaseIntAttr actions, each +1. Each boost ends on the CombatDone event.
            foreach(Entity ship in ourShips){
                yield return new IncreaseIntAttr(IronAttributes.Strength, 1, this.Match).Targeting(ship).Until(new Event("CombatDone"));
            }
        }

        /// <summary>
        /// Static, so it takes the Match as an argument and reads everything from its playmat and
        /// entities, not from this instance.
        /// </summary>
        public static List<Entity> GetShips(Match m)
        {
            CombatInfo combat = ((IronPlaymat)m.Playmat).GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            // With no combat, either null or the CombatInfo.Empty value, the result is an empty
            // list. No boosts follow.
            if(combat == null || combat == CombatInfo.Empty)
            {
                return new List<Entity>();
            }
            List<Canis.utils.ids.EntityID> toSearch = new List<Canis.utils.ids.EntityID>();
            var ourPlayer = m.GetPlayerEntity(combat.Attacker);
            // Only the attacker's house is checked. A Greyjoy defender gets an empty list from the
            // final return.
            if(ourPlayer.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None)== FamilyHouses.Greyjoy)
            {
                // The support locations are collected first. Then the combat zone's own children
                // are filtered, and each support location's children are added on. A ship counts
                // only if both its IronType is Ship and its House is Greyjoy.
                toSearch.AddRange(combat.AttackingSupport.Select(a => a.location));
                List<Entity> attackingShips = combat.GetCombatZoneEntity(m).Children.Where(child =>
                child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship &&
                child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Greyjoy).ToList();
                foreach(Canis.utils.ids.EntityID a in toSearch){
                    // Each support location ID is looked up in m.Entities. Its matching ship
                    // children are appended, so the result keeps combat-zone ships first, then
                    // ships in support order.
                    List<Entity> childShips = m.Entities[a].Children.Where(child =>
                    child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship &&
                    child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Greyjoy).ToList();
                    attackingShips.AddRange(childShips);
                }
                return attackingShips;
            }
            return new List<Entity>();
        }
        
        /// <summary>
        /// Only defers to the base class evaluation.
        /// </summary>
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
