/*
 * Declares the phase 2 Westeros-framed tutorial card, sharing title, description and image keys
 * with the phase 1 card and listing no abilities.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs
{
    public class TutorialLastDaysofSummerTwo : IronArchetype
    {
        /// <summary>
        /// Hides any inherited archID, as the phase 1 tutorial card does.
        /// </summary>
        public  static new ArchetypeID archID = new ArchetypeID(354);

        public TutorialLastDaysofSummerTwo()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("lastdaysofsummer.title"));
            this.Has(IronAttributes.Description, new LocalizableText("lastdaysofsummer.description"));

            this.Has(IronAttributes.Image, "T_crd_westeros_lastdaysofsummer");
            // Phase 2 together with ID 354 is all that separates this card from the phase 1
            // tutorial card with ID 353.
            this.Has(IronAttributes.Phase, 2);
            this.Has(IronAttributes.CardFrame, CardFrames.Westeros);

        }
    }
}
