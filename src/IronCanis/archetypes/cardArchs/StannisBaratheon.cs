/*
 * Defines the Stannis Baratheon house card archetype: Baratheon, strength 4, with one ability that
 * onAbilityCreated tags as PostCardsChosen. Its AI card-text value compares the Iron Throne
 * indexes of the player's and the enemy's houses, read from the match's IronPlaymat.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.abilities.WesterosAbilities;
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using IronCanis.match.entities;
    using IronCanis.match.ai;
    using Canis.utils.localization;

    public class StannisBaratheon : IronArchetype
    {
        /// <summary>
        /// SerDavosSeaworth searches discard piles for this ID, so changing it changes that card's
        /// AI values.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(54);

        public StannisBaratheon()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("stannisbaratheon.title"));
            Has(IronAttributes.Description, new LocalizableText("stannisbaratheon.description"));
            Has(IronAttributes.Image, "T_crd_baratheon_stannis");
            Has(IronAttributes.Strength, 4);
            Has(IronAttributes.House, FamilyHouses.Baratheon);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.AbilityIDs, new System.Collections.Generic.List<AbilityID>() { StannisBaratheonAbility.AbilityID });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            switch (index)
            {
                // Only index 0, the single AbilityIDs entry, gets a HouseAbilityType.
                case 0:
                    ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.PostCardsChosen);
                    break;
            }
        }

        public override int cardTextValue(AICombatInformation info)
        {
            IronPlaymat playmat = (info.player.Match.Playmat as IronPlaymat);

            // A player or enemy with no House attribute is looked up as FamilyHouses.None.
            int indexOfPlayer = playmat.GetIronThroneIndex(info.player.GetAttributeValue(IronAttributes.House, FamilyHouses.None));
            int indexOfEnemy = playmat.GetIronThroneIndex(info.enemy.GetAttributeValue(IronAttributes.House, FamilyHouses.None));

            // Returns 1 only when the player's index is strictly greater than the enemy's. For
            // example, player 4 and enemy 2 gives 1, while 2 against 4, or equal indexes, gives 0.
            return indexOfPlayer > indexOfEnemy ? 1 : 0;
        }
    }
}
