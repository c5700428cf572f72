/*
 * Defines the Baratheon house card archetype with id 243 and strength 1, which has no abilities
 * and no description. The card's single extra trait is one sword, so only attribute setup appears
 * here.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSerAxellFlorent : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(243);

        public ADWDSerAxellFlorent()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_seraxellflorent.name"));
            // axell florent has no X abilities
            this.Has<string>(IronAttributes.Image, "T_crd_2_baratheon_axell");
            // Strength and Swords are stored as nullable ints, matching the attribute types the
            // other cards use.
            this.Has<int?>(IronAttributes.Strength, 1);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Baratheon);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int?>(IronAttributes.Swords, 1);
        }
    }
}
