/*
 * Defines the Stark house card archetype with id 251 and strength 0. It carries two abilities and
 * asks for a self support selection. The constructor registers every card attribute through Has.
 * onAbilityCreated later tags each created ability with the combat moment it belongs to: index 0
 * after cards are chosen, and index 1 on losing combat.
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
    public class ADWDReek : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(251);

        public ADWDReek()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_reek.name"));
            this.Has<LocalizableText>(IronAttributes.Description, new LocalizableText("adwd_reek.description"));
            this.Has<string>(IronAttributes.Image, "T_crd_2_stark_reek");
            this.Has<int?>(IronAttributes.Strength, 0);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            // Two ids in this order, while the switch in onAbilityCreated handles indexes 0 and 1.
            // Adding or reordering ids here needs the matching cases checked there.
            this.Has<List<AbilityID>>(IronAttributes.AbilityIDs, new List<AbilityID> {
                ADWD_ReekAbility.AbilityID,
                ADWD_ReekAbility2.AbilityID
            });
            this.Has<bool?>(IronAttributes.RequiresSelfSupportSelection, true);
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            switch (index)
            {
                case 0:
                    ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
                case 1:
                    ability.Has<HouseCardAbilities?>(IronAttributes.HouseAbilityType, HouseCardAbilities.LoseCombat);
                    break;
                // Any index past 1 gets no house ability type.
                default:
                    break;
            }
        }
    }
}
