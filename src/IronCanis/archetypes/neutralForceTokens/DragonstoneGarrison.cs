/*
 * Declares archetype 140, a Garrison at the Dragonstone node index with strength 2 and a localized
 * name; no house or player-count attributes are set.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class DragonstoneGarrison : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(140);
		
		public DragonstoneGarrison() {
			archetypeID = archID;
			
			// Reads archetypeID, so the assignment above must come first.
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Dragonstone"));
			Has(IronAttributes.Strength, 2);
			Has(IronAttributes.Index, IronNodeIndex.Dragonstone);
			Has(IronAttributes.IronType, IronTypes.Garrison);
		}
	}
	
}
