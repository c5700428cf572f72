/*
 * Defines a house-specific objective whose cost is two location checks for House Baratheon,
 * Dragonstone then King's Landing, joined with Then.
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
    public class AFFCHouseBaratheonAbility : IronObjectiveAbilityDefinition
    {
        /// <summary>
        /// Static and shared, so all instances of this class return one ID.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFCHouseBaratheonAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFCHouseBaratheonAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public AFFCHouseBaratheonAbility(SerializedEntity se, Canis.Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override CostAction Cost(Canis.Match match, Context context)
        {
            // Uses FamilyHouses.Baratheon directly, so the context passed in is not read; swapping
            // the two LocationCostActions changes which one starts the chain.
            return new LocationCostAction(FamilyHouses.Baratheon, IronNodeIndex.Dragonstone, Match).Then(new LocationCostAction(FamilyHouses.Baratheon, IronNodeIndex.KingsLanding, Match));
        }

    }
}
