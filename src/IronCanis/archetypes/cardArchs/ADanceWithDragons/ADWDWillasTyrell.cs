/*
 * Defines the Tyrell house card archetype with id 222 and strength 2 with no abilities or
 * description. Its only extra trait is one fortification.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDWillasTyrell : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(222);

        public ADWDWillasTyrell()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_willastyrell.name"));
            // willas has no X description
            this.Has<string>(IronAttributes.Image, "T_crd_2_tyrell_willas");
            this.Has<int?>(IronAttributes.Strength, 2);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Tyrell);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            // Fortifications is set to 1 with no Swords, unlike Jon Fossoway, the other Tyrell
            // card here, which has a sword instead.
            this.Has<int?>(IronAttributes.Fortifications, 1);
        }
    }
}
