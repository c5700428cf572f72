/*
 * Resolves by yielding one FilterOutOrders action for three raid-type archetypes: RaidArchetype,
 * RaidPlusArchetype and RaidSupportOneArchetype. It asks no cost.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.messages;
using IronCanis.archetypes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace IronCanis.abilities.WesterosAbilities
{
    public class SeaofStormsAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, so GetAbilityID returns an ID unique to this class.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "SeaofStormsAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return SeaofStormsAbility.AbilityID;
        }

        public SeaofStormsAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public SeaofStormsAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // RaidSupportOneArchetype also appears in the Web of Lies list. Either card passes
            // that order kind to FilterOutOrders.
            yield return new FilterOutOrders(this.Match, new List<Canis.utils.ids.ArchetypeID>(){RaidArchetype.archID, RaidPlusArchetype.archID, RaidSupportOneArchetype.archID});

        }
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
