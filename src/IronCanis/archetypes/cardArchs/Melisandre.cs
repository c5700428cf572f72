/*
 * Defines a Baratheon house card archetype with strength 1 and one sword, recording its ID,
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
    public class Melisandre : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(29);

		public Melisandre() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("melisandre.title"));
        	Has(Image, "T_crd_baratheon_melisandre");
        	Has(Strength, 1);
        	Has(IronAttributes.House, Baratheon);
        	// The frame is qualified as CardFrames.House because IronAttributes.House is also in
        	// scope through a static using.
        	Has(CardFrame, CardFrames.House);
        	Has(Swords, 1);
        }
    }
}
