/*
 * Defines a Tyrell house card archetype with strength 2 and one sword, recording its ID, localized
 * title and image key; it has no abilities or overrides.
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
    public class RandyllTarly : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(38);

		public RandyllTarly() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("randylltarly.title"));
        	Has(Image, "T_crd_tyrell_randyll");
        	Has(Strength, 2);
        	Has(IronAttributes.House, Tyrell);
        	// Qualified as CardFrames.House because IronAttributes.House, the owning-house
        	// attribute, shares the name.
        	Has(CardFrame, CardFrames.House);
        	Has(Swords, 1);
        }
    }
}
