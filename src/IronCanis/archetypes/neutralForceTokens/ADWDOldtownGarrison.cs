/*
 * Defines a neutral garrison token under ID 280, named by the localization key mapNode.Oldtown,
 * with Strength 3, node index Oldtown and IronType Garrison.
 */
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.neutralForceTokens {
    public class ADWDOldtownGarrison : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(280);

        public ADWDOldtownGarrison() {
            this.archetypeID = archID;

            // Runs after archetypeID is assigned above, so the ArchID attribute stores 280.
            Has(IronAttributes.ArchID, archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new LocalizableText("mapNode.Oldtown"));
            Has(IronAttributes.Strength, 3);
            Has(IronAttributes.Index, IronNodeIndex.Oldtown);
            Has(IronAttributes.IronType, IronTypes.Garrison);
        } // end of ctor
    } // end of class
} // end of namespace
