/*
 * Defines the Baratheon house card archetype with id 244 and strength 1 that has no abilities or
 * description. Its effect comes only from the fortification and sword counts set at the end of the
 * constructor.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSerDavosSeaworth : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(244);

        public ADWDSerDavosSeaworth()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_serdavosseaworth.name"));
            // davos seaworth has no X abilities
            this.Has<string>(IronAttributes.Image, "T_crd_2_baratheon_davos");
            this.Has<int?>(IronAttributes.Strength, 1);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Baratheon);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            // Both icons are set, one fortification and one sword, each as a nullable int.
            this.Has<int?>(IronAttributes.Fortifications, 1);
            this.Has<int?>(IronAttributes.Swords, 1);
        }
    }
}
