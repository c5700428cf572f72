/*
 * Defines the tutorial Greyjoy card with archetype number 69, which carries one ability. Its
 * constructor sets strength 0, one sword and the ability ID, and onAbilityCreated marks that
 * ability as a PreFlipAction house ability. TutorialVanillaEuronCrowsEye (number 76) shares this
 * card's title key and image, but it has strength 4 and no ability.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.Tutorial
{
    public class TutorialEuronCrowsEye : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(69);

        public TutorialEuronCrowsEye() {
            // Set before the ArchID attribute call, so that call reads this card's ID rather than
            // the field's earlier value.
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("euroncrowseye.title"));
            Has<LocalizableText>(TCAttributes.Description, new LocalizableText("euroncrowseye.description"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_euron");

            // card attributes
            Has<int?>(IronAttributes.Strength, 0);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);

            Has<int?>(IronAttributes.Swords, 1);

            Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID>() { TutorialEuronCrowsEyeAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            // The ability list holds a single entry, and only index 0 is handled; other indices
            // leave the ability as it was.
            switch (index) {
                case 0: {
                    ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.PreFlipAction);
                    return;
                }
            }
        }
    }
}
