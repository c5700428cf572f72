/*
 * Defines the Ser Davos Seaworth house card archetype: Baratheon, strength 2, with one ability
 * that onAbilityCreated tags as PostCardsChosen. Both AI hooks depend on one check: whether the
 * owning player's discard pile already holds the Stannis Baratheon card. A discard card counts
 * when its ArchID equals StannisBaratheon.archID.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.abilities.WesterosAbilities;
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.localization;
    using IronCanis.match.ai;

    public class SerDavosSeaworth : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(45);

        public SerDavosSeaworth()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("serdavosseaworth.title"));
            Has(IronAttributes.Description, new LocalizableText("serdavosseaworth.description"));
            Has(IronAttributes.Image, "T_crd_baratheon_davos");
            Has(IronAttributes.Strength, 2);
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { SerDavosSeaworthAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            switch (index)
            {
                // Only index 0, the single entry in AbilityIDs, gets a HouseAbilityType; any other
                // index is left untouched.
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        /// <summary>
        /// Returns 1 when any card in info.player's discard has Stannis Baratheon's archetype ID,
        /// and 0 otherwise. For example, a discard holding Stannis and Jaime gives 1, and an empty
        /// discard gives 0.
        /// </summary>
        public override int cardTextValue(AICombatInformation info)
        {
            // Reads the ID with GetAttribute<ArchetypeID>(...).Value, while getSwords below reads
            // it with an ArchetypeID.Empty fallback.
            if(info.player.Discard.Children.Exists(child=> child.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value == StannisBaratheon.archID))
            {
                return 1;
            }
            return 0;
        }

        public override int getSwords(AICombatInformation info)
        {
            //I'll use stannis if I can, so if I will play this I'm only using one swords

            if(info.player.Discard.Children.Exists(
                card=>
                card.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) == StannisBaratheon.archID)
                )
            {
                return 1;
            }
            return 0;
        }
    }
}
