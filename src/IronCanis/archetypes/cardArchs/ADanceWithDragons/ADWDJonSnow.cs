/*
 * Defines a Baratheon house card archetype with strength 3 and one ability. When the archetype
 * builds that ability, it tags it to resolve on a combat win.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDJonSnow : IronArchetype {
        /// <summary>
        /// This is a shared static ID. The constructor copies it into archetypeID and into the
        /// ArchID attribute, so card entities can be matched against it by value.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(246L);

        public ADWDJonSnow() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);

            Has(TCAttributes.Name, new LocalizableText("adwd_jonsnow.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_jonsnow.description"));
            Has(IronAttributes.Image, "T_crd_2_baratheon_jon");
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_JonSnowAbility.AbilityID});
        }

        /// <summary>
        /// Only index 0 is tagged. AbilityIDs above lists a single ability, so any further index
        /// would get no HouseAbilityType.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.WinCombat);
            }
        }
    }
}
