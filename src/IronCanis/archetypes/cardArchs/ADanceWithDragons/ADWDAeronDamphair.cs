/*
 * Defines a house card archetype. The constructor stores its ID, localized name and description
 * keys, image, strength 0, Greyjoy house, house frame and a single ability ID as attributes.
 * onAbilityCreated then tags that ability with a house ability type, and cardTextValue gives the
 * AI a score for the card text.
 */
using System.Collections.Generic;
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Canis.entities;
using Canis.attributes;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons {
    public class ADWDAeronDamphair : IronArchetype {

        /// <summary>
        /// Static, so every instance shares this ID, and the constructor copies it into the ArchID
        /// attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(256);

        public ADWDAeronDamphair() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("adwd_aerondamphair.name"));
            this.Has(IronAttributes.Description, new LocalizableText("adwd_aerondamphair.description"));

            this.Has(IronAttributes.Image, "T_crd_2_greyjoy_aeron");
            this.Has(IronAttributes.Strength, 0);
            this.Has(IronAttributes.House, FamilyHouses.Greyjoy);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID> {
                ADWD_AeronDamphairAbility.AbilityID
            });
        }

        /// <summary>
        /// Only index 0 is handled, which is the position of the single ability listed above; any
        /// other index leaves the ability unchanged.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability) {
            switch (index) {
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        /// <summary>
        /// Half the number of children in the player's power pool, rounded down by integer
        /// division: 5 pieces give 2, and 1 piece gives 0.
        /// </summary>
        public override int cardTextValue(AICombatInformation info) {
            return info.player.PowerPool.Children.Count/2;
        }
    }
}
