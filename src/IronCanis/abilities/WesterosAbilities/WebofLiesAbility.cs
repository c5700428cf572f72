/*
 * Resolves by yielding one FilterOutOrders action for three support-type archetypes,
 * SupportArchetype, SupportPlusArchetype and RaidSupportOneArchetype, at no cost.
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
    public class WebofLiesAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, so this class has its own ID for GetAbilityID.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "WebofLiesAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return WebofLiesAbility.AbilityID;
        }

        public WebofLiesAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public WebofLiesAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // RaidSupportOneArchetype is listed here and also in the Sea of Storms list. Either
            // card passes that order kind to FilterOutOrders.
            yield return new FilterOutOrders(this.Match, new List<Canis.utils.ids.ArchetypeID>(){SupportArchetype.archID, SupportPlusArchetype.archID, RaidSupportOneArchetype.archID});

        }
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
