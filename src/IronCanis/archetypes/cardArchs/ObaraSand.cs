/*
 * Defines a Martell house card archetype with strength 2 and one sword, recording its ID,
 * localized title and image key; it has no abilities or overrides.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using static IronCanis.data.attributes.IronAttributes;
using static IronCanis.data.CardFrames;
using static IronCanis.data.FamilyHouses;

namespace IronCanis.archetypes.cardArchs
{
    public class ObaraSand : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(32);

		public ObaraSand() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("obarasand.title"));
        	Has(Image, "T_crd_martell_obara");
        	Has(Strength, 2);
        	Has(IronAttributes.House, Martell);
        	// CardFrames.House is spelled out because the static using of IronAttributes also
        	// brings in a House member.
        	Has(CardFrame, CardFrames.House);
        	Has(Swords, 1);
        }
    }
}
