/*
 * Defines a private objective archetype. The constructor stores its ID, localized name and
 * description keys, a value of 1 for each of the four house point attributes, the private
 * objective frame, its ability ID, and a HighPower objective tag.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.abilities.AFeastForCrows.objectives;
using Canis.attributes;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives {
    public class AFFCThePeoplesChosen : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(301);

        public AFFCThePeoplesChosen() {

            // Must be set before the ArchID attribute line, which passes this field.
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID,archetypeID);
            this.Has(TCAttributes.Name,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCThePeoplesChosen.name"));

            this.Has(IronAttributes.Description,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCThePeoplesChosen.description"));

            this.Has(IronAttributes.AFFCArrynPoints,1);
            this.Has(IronAttributes.AFFCBaratheonPoints,1);
            this.Has(IronAttributes.AFFCLannisterPoints,1);
            this.Has(IronAttributes.AFFCStarkPoints,1);

            this.Has(IronAttributes.CardFrame,CardFrames.PrivateObjective);
            this.Has(IronAttributes.AbilityIDs,new List<AbilityID>{
                AFFCThePeoplesChosenAbility.AbilityID
            });
            // Stored as a list, so an objective can carry several tags; this one carries only
            // HighPower.
            this.Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> {
                AFFCObjectiveTags.HighPower
            });
        }

    }
}
