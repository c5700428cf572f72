/*
 * Declares a Greyjoy house card with strength 2 and one ability, and overrides two AI scoring
 * hooks. The constructor sets fixed attributes, and onAbilityCreated tags the single ability with
 * a house-ability timing. cardTextValue and getSwords both read the match playmat and apply the
 * same rule, so for any given info they return the same number.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.WesterosAbilities;

using IronCanis.match.ai;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs
{
    public class TheonGreyjoy : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(60);

        public TheonGreyjoy()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("theongreyjoy.title"));
            this.Has(IronAttributes.Description, new LocalizableText("theongreyjoy.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_greyjoy_theon");
            this.Has<int>(IronAttributes.Strength, 2);
            this.Has(IronAttributes.House, FamilyHouses.Greyjoy);
            this.Has(IronAttributes.CardFrame, CardFrames.House);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                TheonGreyjoyAbility.AbilityID
            });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // The ability list has one entry, so index 0 is its only position and that ability
            // gets PostCardsChosen.
            if (index == 0)
            {
                ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }

        public override int cardTextValue(AICombatInformation info)
        {
            // The cast throws InvalidCastException if the playmat is not an IronPlaymat, and it
            // runs before the check, even when the result is 0.
            IronPlaymat playmat = (IronPlaymat)info.player.Match.Playmat;

            if (info.attackingOrDefending == 1)
            {
                // Example: with attackingOrDefending equal to 1 and a castle or stronghold at the
                // attacking location, the result is 1; with no such site, or any other
                // attackingOrDefending value, it is 0.
                if (!playmat.HasCastleOrStronghold(info.attackingLocation(info.player.Match)))
                {
                    return 0;
                }

                return 1;
            }

            return 0;
        }

        public override int getSwords(AICombatInformation info)
        {
            // Same cast and same rule as cardTextValue, so the two methods stay in step only while
            // both are edited together.
            IronPlaymat playmat = (IronPlaymat)info.player.Match.Playmat;
            
            if (info.attackingOrDefending == 1)
            {
                if (!playmat.HasCastleOrStronghold(info.attackingLocation(info.player.Match)))
                {
                    return 0;
                }

                return 1;
            }

            return 0;
        }

    }
}
