/*
 * Defines one of three Westeros-frame archetypes that share the same title, description and image.
 * This one uses phase 1, is flagged as a wildling attack and has no abilities.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class LastDaysofSummer : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(23);
            
        public LastDaysofSummer()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("lastdaysofsummer.title"));
            // The text keys are identical in all three LastDaysofSummer variants; only Phase and
            // the wildling flag tell them apart.
            Has(IronAttributes.Description, new LocalizableText("lastdaysofsummer.description"));
            Has(IronAttributes.Image, "T_crd_westeros_lastdaysofsummer");
            Has(IronAttributes.Phase, 1);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);
        }
    }
}
