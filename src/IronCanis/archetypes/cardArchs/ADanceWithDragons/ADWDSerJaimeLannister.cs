/*
 * Defines the Lannister house card archetype with id 235 and strength 4. It has no abilities or
 * description and carries both a fortification and a sword.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSerJaimeLannister : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(235);

        public ADWDSerJaimeLannister()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_serjaimelannister.name"));
            // jaime has no X description
            this.Has<string>(IronAttributes.Image, "T_crd_2_lannister_jaime");
            // Strength 4 is the highest among the Lannister cards in this set, which run 1, 2, 3
            // and 4, alongside one fortification and one sword.
            this.Has<int?>(IronAttributes.Strength, 4);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Lannister);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int?>(IronAttributes.Fortifications, 1);
            this.Has<int?>(IronAttributes.Swords, 1);
        }
    }
}
