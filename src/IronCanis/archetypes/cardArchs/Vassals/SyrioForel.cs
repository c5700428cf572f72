/*
 * Defines the Vassal house card with archetype number 335 and strength 1. It holds one ability,
 * which onAbilityCreated marks as a PostCardsChosen house ability; no other card shown uses that
 * timing.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.Vassals;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.Vassals
{
    public class SyrioForel : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(335);

        public SyrioForel()
        {
            // Must come before the ArchID call below, which reads this field.
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("SyrioForel.title"));
            Has<LocalizableText>(IronAttributes.Description, new LocalizableText("SyrioForel.description"));
            Has<string>(IronAttributes.Image, "T_crd_vassal_syrioforel");

            // card attributes
            Has<int?>(IronAttributes.Strength, 1);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Vassal);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID>() { SyrioForelAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Index 0 is the only case, and the AbilityIDs list above has one entry; any other
            // index falls out of the switch and leaves the ability as it was.
            switch (index)
            {
                case 0:
                    {
                        ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                        return;
                    }
            }
        }
    }
}
