/*
 * Gives Lannister knights in an attack a temporary strength bonus. GetKnights reads the playmat's
 * CombatInfo and, only when the attacker's house is Lannister, gathers Lannister knights from the
 * combat zone and from every attacking support location. GetInternalActions announces the effect
 * once when that list is non-empty, then yields one Strength increase per knight, each lasting
 * until a CombatDone event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.utils.ids;
using IronCanis.networking.messages.effect;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.messages.effect;
using Canis.events;
using Canis.json.events;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using Action = Canis.actions.Action;


namespace IronCanis.abilities.WesterosAbilities
{
    public class ADWD_SerAddamMarbrandAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "ADWD_SerAddamMarbrandAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_SerAddamMarbrandAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) { }
        public ADWD_SerAddamMarbrandAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent) { }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            var knights = GetKnights(Match);
            if (knights.Any())
            {
                // Announced once, not per knight; with no knights nothing is sent and the loop
                // below yields nothing.
                var ge = new GenericCombatCardEffect()
                {
                    entityID = Parent.Parent.EntityID
                };

                yield return ActionDecorators.Send(new EffectPlayed() { EffectMessage = ge }, Match, true, false);
            }

            foreach (var k in knights)
            {
                // Each knight gets its own +1 Strength wrapped in Until(CombatDone), so two zone
                // knights and one supporting knight give three separate +1 actions.
                yield return ActionDecorators.Until(
                    ActionDecorators.Targeting(new IncreaseIntAttr(IronAttributes.Strength, 1, Match), k),
                            new Event("CombatDone"));
            }
        }

        public static List<Entity> GetKnights(Canis.Match m)
        {
            
            var combat = ((IronPlaymat)m.Playmat).GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            // A null or Empty CombatInfo means there is no combat to read, so an empty list is
            // returned.
            if (combat == null || combat == CombatInfo.Empty)
            {               
                return new List<Entity>();
            }

            var attackingSupportLocations = new List<EntityID>();
            var attackerHouse = ((IronPlayer)m.GetPlayerEntity(combat.Attacker)).GetAttributeValue<FamilyHouses>(IronAttributes.House);
            // Only a Lannister attacker qualifies; when the attacker is any other house, the final
            // return gives an empty list.
            if (attackerHouse == FamilyHouses.Lannister)
            {
              
                attackingSupportLocations.AddRange(combat.AttackingSupport.Select(a => a.location));
                // & evaluates both sides; the filter keeps children typed Knight whose House is
                // Lannister.
                var knightsInCombatZone = combat.GetCombatZoneEntity(m).Children.Where(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType) == IronTypes.Knight &
                    child.GetAttributeValue<FamilyHouses>(IronAttributes.House) == FamilyHouses.Lannister).ToList();
       
                foreach (var support in attackingSupportLocations)
                {
                    // Support locations are looked up by EntityID in m.Entities and filtered the
                    // same way as the combat zone.
                    var loyalknights = m.Entities[support].Children.Where(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType) == IronTypes.Knight &
                    child.GetAttributeValue<FamilyHouses>(IronAttributes.House) == FamilyHouses.Lannister).ToList();
                    knightsInCombatZone.AddRange(loyalknights);
                }

                return knightsInCombatZone;
            }
           
            return new List<Entity>();
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
                 // Defers to the base evaluation with no extra weighting.
                 return base.Evaluate(context);
        }

    }
}
