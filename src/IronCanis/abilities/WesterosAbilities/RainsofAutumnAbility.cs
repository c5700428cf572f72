/*
 * Resolves by yielding one FilterOutOrders action for the single archetype MarchPlusOneArchetype,
 * at no cost.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.messages;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

namespace IronCanis.abilities.WesterosAbilities
{
    public class RainsofAutumnAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, giving this class its own ID for GetAbilityID.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "RainsofAutumnAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return RainsofAutumnAbility.AbilityID;
        }

        public RainsofAutumnAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public RainsofAutumnAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The archetype is reached through the archetypes. prefix because this file has no
            // using for IronCanis.archetypes. The list has one entry, so only that order kind is
            // passed.
            yield return new FilterOutOrders(this.Match, new List<Canis.utils.ids.ArchetypeID>(){archetypes.MarchPlusOneArchetype.archID});

        }
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
