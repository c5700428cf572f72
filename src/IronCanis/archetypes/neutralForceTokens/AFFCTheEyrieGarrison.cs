/*
 * Defines a neutral garrison token under ID 283, named by the localization key mapNode.TheEyrie,
 * with Strength 6, node index TheEyrie and IronType Garrison.
 */
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.neutralForceTokens {
    public class AFFCTheEyrieGarrison : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(283);

        public AFFCTheEyrieGarrison() {
            this.archetypeID = archID;

            // Runs after archetypeID is assigned above, so the ArchID attribute stores 283.
            Has(IronAttributes.ArchID, archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new LocalizableText("mapNode.TheEyrie"));
            Has(IronAttributes.Strength, 6);
            Has(IronAttributes.Index, IronNodeIndex.TheEyrie);
            Has(IronAttributes.IronType, IronTypes.Garrison);
        } // end of ctor
    } // end of class
} // end of namespace
