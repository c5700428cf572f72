/*
 * Declares a Lannister house card with strength 4 and one ability. The constructor sets fixed
 * attributes, and the onAbilityCreated override marks that ability with the WinCombat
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
    public class TywinLannister : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(63);

        public TywinLannister()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("tywinlannister.title"));
            this.Has(IronAttributes.Description, new LocalizableText("tywinlannister.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_lannister_tywin");
            this.Has<int>(IronAttributes.Strength, 4);
            this.Has(IronAttributes.House, FamilyHouses.Lannister);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                TywinLannisterAbility.AbilityID
            });
        }

        /// <summary>
        /// Only index 0 is handled. With one ability ID listed, that covers the whole list, but an
        /// ability added at any other index would get no HouseAbilityType here.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            if (index == 0)
            {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.WinCombat);
            }
        }
    }
}
