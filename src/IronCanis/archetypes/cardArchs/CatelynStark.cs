/*
 * Defines a house card archetype whose static data is set through Has calls in the constructor,
 * with one ability. onAbilityCreated tags that ability to run at the post-cards-chosen step.
 * cardTextValue lets the combat AI score the card from the orders placed on the attacking
 * location.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs
{
    public class CatelynStark : IronArchetype
    {
        /// <summary>
        /// Static so other code can refer to this archetype without an instance; the constructor
        /// copies it into both archetypeID and the ArchID attribute so the two stay equal.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(10);

        public CatelynStark()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("catelynstark.title"));
            Has(IronAttributes.Description, new LocalizableText("catelynstark.description"));
            Has(IronAttributes.Image, "T_crd_stark_catelyn");
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
            {
                CatelynStarkAbility.AbilityID
            });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 0 receives the HouseAbilityType tag; any other index leaves the ability
            // unchanged.
            if (index == 0)
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
        }

        public override int cardTextValue(AICombatInformation info)
        {
            foreach (var child in info.attackingLocation(info.player.Match).Children)
            {
                // A child with no OrderType attribute falls back to an empty list, so Contains is
                // false and that child is skipped.
                var hasDefense = child.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.Defense);
                var wasOurHouse = child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == info.player.ourHouse;
                // Returns the Strength of the first matching child only, not a sum. With an enemy
                // Defense order followed by our Defense order of strength 2, the result is 2. With
                // no match the loop ends and 0 is returned.
                if (hasDefense && wasOurHouse)
                    return child.GetAttributeValue(IronAttributes.Strength, 0);
            }

            return 0;
        }
    }
}
