/*
 * Defines the Tyrell house card archetype with id 223 and strength 2 that has no abilities or
 * description, only one sword.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSerJonFossoway : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(223);

        public ADWDSerJonFossoway()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_serjonfossoway.name"));
            // jon fossoway has no X description
            this.Has<string>(IronAttributes.Image, "T_crd_2_tyrell_jon");
            // Strength and Swords are nullable ints like the other cards' values; this card sets 2
            // and 1.
            this.Has<int?>(IronAttributes.Strength, 2);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Tyrell);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int?>(IronAttributes.Swords, 1);
        }
    }
}
