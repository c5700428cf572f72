/*
 * Defines the Silence at the Wall wildling card archetype with the wildling frame, an art key, and
 * two localized texts: the winning description in Description and the losing one in Description2.
 * It lists no AbilityIDs and sets no phase, strength or house.
 */
namespace IronCanis.archetypes.cardArchs
{
    using IronCanis.data;
    using IronCanis.data.attributes;
    using Canis.utils.ids;
    using Canis.attributes;
    using Canis.entities;
    using Canis.utils.localization;

    public class SilenceattheWall : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(52);

        public SilenceattheWall()
        {
            archetypeID = archID;

            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("silenceatthewall.title"));
            Has(IronAttributes.CardFrame, CardFrames.Wildling);
            Has(IronAttributes.Description, 
                new LocalizableText("silenceatthewall.winningdescription"));
            Has(IronAttributes.Description2, 
                new LocalizableText("silenceatthewall.losingdescription"));
            Has(IronAttributes.Image, "T_crd_Wildling_silenceatthewall");
        }
    }
}
