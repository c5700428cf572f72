/*
 * Defines a Lannister house card archetype with strength 0 and one ability tagged to resolve after
 * cards are chosen. It leaves cardTextValue to the base class.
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
    public class ADWDQyburn : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(238L);

        public ADWDQyburn() {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("adwd_qyburn.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_qybrun.description"));
            Has(IronAttributes.Image, "T_crd_2_lannister_qyburn");
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_QyburnAbility.AbilityID});
        }

        /// <summary>
        /// Tags only index 0, the single entry of AbilityIDs, with PostCardsChosen. A later entry
        /// would receive no HouseAbilityType here.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }
    }
}
