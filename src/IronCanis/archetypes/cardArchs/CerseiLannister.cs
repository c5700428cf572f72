/*
 * Defines a Lannister house card archetype with strength 0 and a single ability. The constructor
 * declares its data through Has, and onAbilityCreated marks that ability as a WinCombat house
 * ability.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class CerseiLannister : IronArchetype
    {
        /// <summary>
        /// Static so the ID is available without building the archetype; the constructor writes it
        /// to archetypeID and the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(11);
            
        public CerseiLannister()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("cerseilannister.title"));
            Has(IronAttributes.Description, new LocalizableText("cerseilannister.description"));
            Has(IronAttributes.Image, "T_crd_lannister_cersei");
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{CerseiLannisterAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 0 is tagged, so an ability at any other index would get no
            // HouseAbilityType.
            if (index == 0)
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.WinCombat);
        }
    }
}
