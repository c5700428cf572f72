/*
 * Defines a Greyjoy house card archetype with strength 1 whose single ability is tagged to resolve
 * on a lost combat. It also marks the card as needing a self-support selection.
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
    public class ADWDQarltheMaid : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(260L);

        public ADWDQarltheMaid() {
            archetypeID = archID;

            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("adwd_qarlthemaid.name"));
            Has(IronAttributes.Description, new LocalizableText("adwd_qarlthemaid.description"));
            Has(IronAttributes.Image, "T_crd_2_greyjoy_qarl");
            Has(IronAttributes.Strength, 1);
            Has(IronAttributes.House, FamilyHouses.Greyjoy);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> {ADWD_QarltheMaidAbility.AbilityID});
            // This flag is stored on the archetype itself rather than on the ability definition.
            // It is set here independently of onAbilityCreated, so it belongs to the card whatever
            // ability index is built.
            Has(IronAttributes.RequiresSelfSupportSelection, true);
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            if (index == 0) {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.LoseCombat);
            }
        }
    }
}
