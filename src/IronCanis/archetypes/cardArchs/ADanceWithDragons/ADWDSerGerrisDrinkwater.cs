/*
 * Defines the Martell house card archetype with id 229 and strength 1, holding one ability
 * identified by ADWD_SerGerrisDrinkwater.AbilityID. The constructor fills in the card's
 * attributes. onAbilityCreated later marks the ability at index 0 as one that fires on winning
 * combat.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;
using IronCanis.match.entities;
using System.Collections.Generic;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSerGerrisDrinkwater : IronArchetype
    {
        /// <summary>
        /// Static id that the constructor copies into both archetypeID and the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(229);

        public ADWDSerGerrisDrinkwater()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_sergerrisdrinkwater.name"));
            this.Has<LocalizableText>(IronAttributes.Description, new LocalizableText("adwd_sergerrisdrinkwater.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_2_martell_gerris");
            this.Has<int?>(IronAttributes.Strength, 1);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Martell);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            // A single id, so only index 0 is handled in onAbilityCreated.
            this.Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID> {
                ADWD_SerGerrisDrinkwater.AbilityID
            });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Other indexes fall through untouched and receive no house ability type.
            if (index == 0)
            {
                ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.WinCombat);
            }
        }
    }
}
