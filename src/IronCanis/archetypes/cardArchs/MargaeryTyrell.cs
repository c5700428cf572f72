/*
 * Defines a Tyrell house card archetype with strength 1 and one fortification, recording its ID,
 * localized title and image key through Has calls; it lists no abilities and overrides nothing
 * else.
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
    public class MargaeryTyrell : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(27);

		public MargaeryTyrell() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("margaerytyrell.title"));
        	Has(Image, "T_crd_tyrell_margaery");
        	Has(Strength, 1);
        	Has(IronAttributes.House, Tyrell);
        	// Both static usings expose a member called House, so the frame is written as
        	// CardFrames.House and the owning house as IronAttributes.House to avoid an ambiguous
        	// name.
        	Has(CardFrame, CardFrames.House);
        	Has(Fortifications, 1);
        }
    }
}
