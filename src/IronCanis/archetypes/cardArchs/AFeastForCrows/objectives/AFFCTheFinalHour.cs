/*
 * Defines a private objective archetype. The constructor stores its ID, localized name and
 * description keys, a value of 1 for each of the Arryn, Baratheon, Lannister and Stark point
 * attributes, the private objective frame, and the ID of the ability that implements the
 * objective.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.abilities.AFeastForCrows.objectives;
using Canis.attributes;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives {
    public class AFFCTheFinalHour : IronArchetype {

        /// <summary>
        /// Static ID shared by every instance and copied into the ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(303);

        public AFFCTheFinalHour() {

            // Assigned before the ArchID attribute below, which reads this field.
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID,archetypeID);
            this.Has(TCAttributes.Name,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheFinalHour.name"));

            this.Has(IronAttributes.Description,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheFinalHour.description"));

            this.Has(IronAttributes.AFFCArrynPoints,1);
            this.Has(IronAttributes.AFFCBaratheonPoints,1);
            this.Has(IronAttributes.AFFCLannisterPoints,1);
            this.Has(IronAttributes.AFFCStarkPoints,1);

            this.Has(IronAttributes.CardFrame,CardFrames.PrivateObjective);
            this.Has(IronAttributes.AbilityIDs,new List<AbilityID>{
                AFFCTheFinalHourAbility.AbilityID
            });
        }

    }
}
