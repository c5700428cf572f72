/*
 * Defines a neutral garrison token under ID 281, named by the localization key mapNode.StormsEnd,
 * with Strength 4, node index StormsEnd and IronType Garrison.
 */
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.neutralForceTokens {
    public class ADWDStormsEndGarrison : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(281);

        public ADWDStormsEndGarrison() {
            this.archetypeID = archID;

            // Runs after archetypeID is assigned above, so the ArchID attribute stores 281.
            Has(IronAttributes.ArchID, archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new LocalizableText("mapNode.StormsEnd"));
            Has(IronAttributes.Strength, 4);
            Has(IronAttributes.Index, IronNodeIndex.StormsEnd);
            Has(IronAttributes.IronType, IronTypes.Garrison);
        } // end of ctor
    } // end of class
} // end of namespace
