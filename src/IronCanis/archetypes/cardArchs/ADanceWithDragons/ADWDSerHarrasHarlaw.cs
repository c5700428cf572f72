/*
 * Defines the Greyjoy house card archetype with id 258 and strength 1. It has no abilities or
 * description, and its sole extra trait is one sword.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSerHarrasHarlaw : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(258);

        public ADWDSerHarrasHarlaw()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_serharrasharlaw.name"));
            // harras harlaw has no X description
            this.Has<string>(IronAttributes.Image, "T_crd_2_greyjoy_harras");
            // Strength, house and frame follow the same attribute pattern as every card in this
            // set, and Swords is the only combat icon added.
            this.Has<int?>(IronAttributes.Strength, 1);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            this.Has<int?>(IronAttributes.Swords, 1);
        }
    }
}
