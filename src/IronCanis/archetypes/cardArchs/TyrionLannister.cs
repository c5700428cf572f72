/*
 * Declares a Lannister house card with strength 1 and one ability. The constructor sets fixed
 * attributes, and the onAbilityCreated override marks that ability with the CancelIgnore
 * house-ability type.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs
{
    public class TyrionLannister : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(62);

        public TyrionLannister()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("tyrionlanister.title"));
            this.Has(IronAttributes.Description, new LocalizableText("tyrionlannister.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_lannister_tyrion");
            this.Has<int>(IronAttributes.Strength, 1);
            this.Has(IronAttributes.House, FamilyHouses.Lannister);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                TyrionLannisterAbility.AbilityID
            });
        }

        /// <summary>
        /// Only index 0 is handled. With one ability ID listed, that covers the whole list, but an
        /// ability added at any other index would get no HouseAbilityType from here.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            if (index == 0)
            {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.CancelIgnore);
            }
        }
    }
}
