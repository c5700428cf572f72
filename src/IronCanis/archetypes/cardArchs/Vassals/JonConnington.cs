/*
 * Defines the Vassal house card with archetype number 337 and strength 2, carrying one ability
 * that onAbilityCreated tags as an AfterCombat house ability. Among the cards shown, it is the
 * only one that also sets RequiresSelfSupportSelection to true.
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
    public class JonConnington : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(337);

        public JonConnington()
        {
            // Must precede the ArchID attribute call, which reads this field.
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("JonConnington.title"));
            Has<LocalizableText>(IronAttributes.Description, new LocalizableText("JonConnington.description"));
            Has<string>(IronAttributes.Image, "T_crd_vassal_jonconnington");

            // card attributes
            Has<int?>(IronAttributes.Strength, 2);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Vassal);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID>() { JonConningtonAbility.AbilityID });

            // This nullable flag is set only here among the cards shown; cards that omit it leave
            // the attribute unset rather than false.
            Has<bool?>(IronAttributes.RequiresSelfSupportSelection, true);
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The AbilityIDs list holds one entry, and only index 0 is handled; any other index
            // returns without changing the ability.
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
