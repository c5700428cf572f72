/*
 * Defines a neutral garrison token under ID 282, named by the localization key
 * mapNode.KingsLanding, with Strength 5, node index KingsLanding and IronType Garrison.
 */
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.neutralForceTokens {
    public class AFFCKingsLandingGarrison : IronArchetype {
        public static ArchetypeID archID = new ArchetypeID(282);

        public AFFCKingsLandingGarrison() {
            this.archetypeID = archID;

            // Runs after archetypeID is assigned above, so the ArchID attribute stores 282.
            Has(IronAttributes.ArchID, archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new LocalizableText("mapNode.KingsLanding"));
            Has(IronAttributes.Strength, 5);
            Has(IronAttributes.Index, IronNodeIndex.KingsLanding);
            Has(IronAttributes.IronType, IronTypes.Garrison);
        } // end of ctor
    } // end of class
} // end of namespace
