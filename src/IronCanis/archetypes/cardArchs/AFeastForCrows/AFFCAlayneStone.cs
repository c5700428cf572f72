/*
 * Defines the Arryn house card with archetype number 263. Its constructor records the card's
 * identity, localized name and description keys, image key, strength 1, house, frame and one
 * ability ID. onAbilityCreated later tags that ability as a WinCombat house ability.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{
    public class AFFCAlayneStone : IronArchetype
    {
        /// <summary>
        /// Static so other code can read this card's ID without building an instance; the
        /// constructor copies it into the instance field.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(263);

        public AFFCAlayneStone()
        {
            // Assigned before the ArchID attribute call below, which reads this field; in the
            // other order, that call would get the field's earlier value.
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("affc_alaynestone.name"));
            Has<LocalizableText>(IronAttributes.Description, new LocalizableText("affc_alaynestone.description"));
            Has<string>(IronAttributes.Image, "T_crd_3_arryn_alayne");

            // card attributes
            Has<int?>(IronAttributes.Strength, 1);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Arryn);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID>() { AFFC_AlyaneStoneAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The AbilityIDs list above holds one entry, and only index 0 is handled here; any
            // other index leaves the ability untouched.
            switch (index)
            {
                case 0:
                    {
                        ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.WinCombat);
                        return;
                    }
            }
        }
    }
}
