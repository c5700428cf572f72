/*
 * Gives +1 Strength to Tyrell ships taking part in a sea combat until that combat ends.
 * GetInternalActions calls GetShips, which reads the combat state from the playmat and gathers
 * Tyrell ships in the combat zone and in every supporting location. If any are found, a
 * network-only effect message is sent first, then one strength increase is yielded per ship.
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
using Canis.messages.effect;
using Canis.utils;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.networking.messages.effect;
using IronCanis.match.entities;

namespace IronCanis.abilities.ADanceWithDragons
{
	public class ADWD_PaxterRedwyneAbility : IronAbilityDefinition
    {
		/// <summary>
		/// One static ID is shared by every instance and returned by GetAbilityID.
		/// </summary>
		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = nameof(ADWD_PaxterRedwyneAbility);

		public override AbilityID GetAbilityID()
        {
			return AbilityID;
        }

		public ADWD_PaxterRedwyneAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{}

		public ADWD_PaxterRedwyneAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{}

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The result depends on the playmat's current combat info, so outside a sea combat the
            // list is empty and nothing is yielded.
            List<Entity> ourShips = GetShips(Match);
            if(ourShips.Any())
            {
                // Tagged with the grandparent entity's ID and sent only when at least one ship
                // will get the bonus.
                GenericCombatCardEffect gCCEffect = new GenericCombatCardEffect{ entityID = Parent.Parent.EntityID };
                yield return new EffectPlayed
                {
                    EffectMessage = gCCEffect
                }.Send(Match, networkOnly: true);
            }

			foreach(Entity ship in ourShips)
            {
                // One action per list entry, each lasting until a "CombatDone" event.
                yield return new IncreaseIntAttr(IronAttributes.Strength, 1, Match).Targeting(ship).Until(new Event("CombatDone"));
            }
		}

        public static List<Entity> GetShips(Match m)
        {
            CombatInfo combatinfo = ((IronPlaymat)m.Playmat).GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            // Null or Empty combat info means there is no combat to search.
            if (combatinfo == null || combatinfo == CombatInfo.Empty)
            { return new List<Entity>() { }; }
            List<EntityID> locationsToSearch = new List<EntityID>();
            // Only a Sea combat zone qualifies; any other type, or a missing type attribute (which
            // reads as None), falls to the empty list.
            if (combatinfo.GetCombatZoneEntity(m).GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea)
            {
                // Support from both the attacking and defending sides counts, so Tyrell ships
                // supporting either side are included.
                locationsToSearch.AddRange(combatinfo.AttackingSupport.Select(a => a.location));
                locationsToSearch.AddRange(combatinfo.DefendingSupport.Select(a => a.location));
                // A child missing the type or house attribute reads as None and never matches.
                List<Entity> ships = combatinfo.GetCombatZoneEntity(m).Children.Where(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship && child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Tyrell).ToList();

                foreach (EntityID location in locationsToSearch)
                {
                    List<Entity> supportingShips = m.Entities[location].Children.Where(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship && child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Tyrell).ToList();
                    ships.AddRange(supportingShips);
                }

                return ships;
            }
            else
            {
                return new List<Entity>();
            }
        }

		public override AIChoice Evaluate(AIChoiceContext context)
        {
			return base.Evaluate(context);
        }
	}
}
