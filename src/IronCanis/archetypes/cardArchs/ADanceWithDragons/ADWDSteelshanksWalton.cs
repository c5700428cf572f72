/*
 * Defines the Stark house card archetype with id 254 and strength 2 with no abilities or
 * description. Its only extra trait is one fortification.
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

namespace IronCanis.archetypes.cardArchs.ADanceWithDragons
{
    public class ADWDSteelshanksWalton : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(254);

        /// <summary>
        /// Builds the card by registering attributes in turn, each Has call pairing a key with a
        /// typed value.
        /// </summary>
        public ADWDSteelshanksWalton()
        {
            this.archetypeID = archID;
            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("adwd_steelshankswalton.name"));
            // steelshanks has no X description
            this.Has<string>(IronAttributes.Image, "T_crd_2_stark_steelshanks");
            this.Has<int?>(IronAttributes.Strength, 2);
            this.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            this.Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            // One fortification is set, and Swords is left unset by this constructor.
            this.Has<int?>(IronAttributes.Fortifications, 1);
        }
    }
}
