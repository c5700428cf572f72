/*
 * Defines a Martell house card archetype with strength 0 and one ability. onAbilityCreated tags
 * that ability as an ImmediateChosenAction house ability, which MaceTyrell also uses.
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
    public class DoranMartell : IronArchetype
    {
        /// <summary>
        /// Static so the ID can be read without an instance; the constructor mirrors it into
        /// archetypeID and the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(17);
        
        public DoranMartell()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("doranmartell.title"));
            Has(IronAttributes.Description, new LocalizableText("doranmartell.description"));
            Has(IronAttributes.Image, "T_crd_martell_doran");
            Has(IronAttributes.Strength, 0);
            Has(IronAttributes.House, FamilyHouses.Martell);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{DoranMartellAbility.AbilityID});
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The tag is applied only when index is 0; an ability at any other index is left as
            // created.
            if (index == 0)
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.ImmediateChosenAction);
        }
    }
}
