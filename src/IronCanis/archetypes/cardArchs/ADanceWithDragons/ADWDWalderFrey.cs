/*
 * Defines the Stark house card archetype with id 252 and strength 1 with one ability. The
 * constructor stores name, description, art key, strength, house and frame. onAbilityCreated tags
 * the ability at index 0 to run after cards are chosen, but unlike Reek and Stannis, which share
 * that timing, it sets no self support selection flag.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;
using IronCanis.match.entities;
using System.Collections.Generic;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDWalderFrey : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(252);

        public ADWDWalderFrey()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_walderfrey.name"));
            this.Has<LocalizableText>(IronAttributes.Description, new LocalizableText("adwd_walderfrey.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_2_stark_walder");
            this.Has<int?>(IronAttributes.Strength, 1);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            this.Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID> {
                ADWD_WalderFreyAbility.AbilityID
            });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 0 is tagged, and other indexes leave the ability without a house ability
            // type.
            if (index == 0)
            {
                ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
            }
        }
    }
}
