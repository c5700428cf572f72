/*
 * Declares a Greyjoy house card with strength 3 and one ability tagged PostCardsChosen. It also
 * overrides the AI scoring hook cardTextValue to score the card by counting ships in the match.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.WesterosAbilities;

using IronCanis.match.entities;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs
{
    public class VictarionGreyjoy : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(64);

        public VictarionGreyjoy()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("victariongreyjoy.title"));
            this.Has(IronAttributes.Description, new LocalizableText("victariongreyjoy.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_greyjoy_victarion");
            this.Has<int>(IronAttributes.Strength, 3);
            this.Has(IronAttributes.House, FamilyHouses.Greyjoy);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                VictarionGreyjoyAbility.AbilityID
            });
        }

        /// <summary>
        /// With a single ability ID listed, index 0 is the only position, so that ability always
        /// gets the timing tag.
        /// </summary>
        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            if (index == 0)
            {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        /// <summary>
        /// The score is the count of whatever GetShips returns for the player's match, whatever
        /// attackingOrDefending holds. For example, three ships give 3 and an empty result gives 0.
        /// getSwords is not overridden here.
        /// </summary>
        public override int cardTextValue(AICombatInformation info)
        {
            return VictarionGreyjoyAbility.GetShips(info.player.Match).Count;
        }
    }
}
