/*
 * Resolves by yielding one FilterOutOrders action for four defense-type archetypes at no cost.
 * Apart from the archetype list, it follows the pattern of the other order-filtering cards.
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
    public class StormofSwordsAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, so this class keeps its own ID.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "StormofSwordsAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return StormofSwordsAbility.AbilityID;
        }

        public StormofSwordsAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public StormofSwordsAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The list is DefenseArchetype, DefensePlusArchetype, DefenseThreeArchetype and
            // DefenseOneMusterArchetype. A defense variant left out here is not passed to
            // FilterOutOrders.
            yield return new FilterOutOrders(this.Match, new List<Canis.utils.ids.ArchetypeID>(){DefenseArchetype.archID, DefensePlusArchetype.archID, DefenseThreeArchetype.archID, DefenseOneMusterArchetype.archID});

        }
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
