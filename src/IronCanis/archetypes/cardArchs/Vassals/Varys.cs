/*
 * Defines the Vassal house card with archetype number 333 and strength 0. It holds one ability,
 * which onAbilityCreated marks as AfterCombat, the same timing JonConnington uses, but without
 * that card's self-support flag.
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
    public class Varys : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(333);

        public Varys()
        {
            // Set before the ArchID call, which reads this field.
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("Varys.title"));
            Has<LocalizableText>(IronAttributes.Description, new LocalizableText("Varys.description"));
            Has<string>(IronAttributes.Image, "T_crd_vassal_varys");

            // card attributes
            Has<int?>(IronAttributes.Strength, 0);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Vassal);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID>() { VarysAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 0 is handled, and the ability list holds one entry; other indices leave
            // the ability unchanged.
            switch (index)
            {
                case 0:
                    {
                        ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.AfterCombat);
                        return;
                    }
            }
        }
    }
}
