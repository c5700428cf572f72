/*
 * Declares a Vassal house card with strength 4 and one ability. The constructor sets fixed
 * attributes, and the onAbilityCreated override tags that ability with the PostCardsChosen
 * house-ability type.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.Vassals;

namespace IronCanis.archetypes.cardArchs.Vassals
{
    public class Bronn : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(339);

        public Bronn()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("Bronn.title"));
            this.Has(IronAttributes.Description, new LocalizableText("Bronn.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_vassal_bronn");
            this.Has<int>(IronAttributes.Strength, 4);
            this.Has(IronAttributes.House, FamilyHouses.Vassal);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                BronnAbility.AbilityID
            });
        }

        /// <summary>
        /// Only index 0 is handled. With one ability ID listed, that covers the whole list, but an
        /// ability added at another index would get no HouseAbilityType here.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            if (index == 0)
            {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }

        }
    }
}
