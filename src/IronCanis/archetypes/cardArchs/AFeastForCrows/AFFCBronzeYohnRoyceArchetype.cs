/*
 * Defines a four-strength Arryn house card with one ability, and scores that card for the AI by
 * comparing the two players' power pools. The constructor records the card's attributes, while the
 * ability hook and the scoring method are overrides called from outside this class.
 */
using IronCanis.data.attributes;
using System.Collections.Generic;
using Canis.utils;
using Canis.utils.ids;
using IronCanis.data;
using Canis.attributes;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows;
using IronCanis.match.entities;
using IronCanis.match;
using IronCanis.match.ai;
using Canis.entities;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCBronzeYohnRoyce : IronArchetype
    {
        /// <summary>
        /// Static, so every instance shares one id; the constructor copies it into archetypeID and
        /// then into the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(268);

        public AFFCBronzeYohnRoyce() : base()
        {
            // Must come before the ArchID line, which reads archetypeID; with the two swapped, the
            // attribute would store the field's previous value.
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("affc_bornzeyohnroyce.name"));
            Has(IronAttributes.Description, new LocalizableText("affc_bronzeyohnroyce.description"));
            Has(IronAttributes.Image, "T_crd_3_arryn_bronze");
            Has(IronAttributes.Strength, 4);

            Has(IronAttributes.House, FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, CardFrames.House);

            Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                AFFC_BronzeYohnRoyceAbility.AbilityID,
            });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only the ability at index 0 is tagged to resolve after cards are chosen; any other
            // index passes through unchanged.
            if (index == 0) ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
        }

        public override int cardTextValue(AICombatInformation info)
        {
            // Power is counted as the children in each pool, so 5 against 3 returns 1, while 4
            // against 4 or 2 against 3 returns 0.
            int playerResources = info.player.PowerPool.Children.Count;
            int enemyResources = info.enemy.PowerPool.Children.Count;
            if(playerResources <= enemyResources)
            {
                //Not valuable in this case
                return 0;
            }
            return 1;
            //Valuable option
        }
    }

}
