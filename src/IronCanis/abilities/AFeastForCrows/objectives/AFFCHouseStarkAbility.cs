/*
 * Defines a House Stark objective whose cost chains a Winterfell location check with a
 * ControlledCastlesOrStrongholds check given the count 5.
 */
using Canis.actions;
using gamelib.IronCanis.match.actions.CostActions;
using IronCanis.data;
using IronCanis.match.entities;
using Canis.utils.ids;
using Canis.context;
using Canis.entities;
using Canis.messages;

namespace IronCanis.abilities.AFeastForCrows.objectives
{
    public class AFFCHouseStarkAbility : IronObjectiveAbilityDefinition
    {
        /// <summary>
        /// Shared across instances because it is static.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCHouseStarkAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCHouseStarkAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public AFFCHouseStarkAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override CostAction Cost(Canis.Match match, Context context)
        {
            // Both parts name Stark explicitly rather than calling GetOurHouse, so the context is
            // unused; the 5 is the count handed to ControlledCastlesOrStrongholds.
            return new LocationCostAction(FamilyHouses.Stark, IronNodeIndex.Winterfell, Match).Then(new ControlledCastlesOrStrongholds(FamilyHouses.Stark, 5, Match));
        }

    }
}
