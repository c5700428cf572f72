/*
 * Defines a private objective archetype. The constructor stores its ID, name and description keys,
 * house points of 0 for Arryn and 1 for Baratheon, Lannister and Stark, the private objective
 * frame, its ability ID, and an OwnMessengerRaven objective tag.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.abilities.AFeastForCrows.objectives;
using Canis.attributes;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives {
    public class AFFCTheRaven : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(310);

        public AFFCTheRaven() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID,archetypeID);
            this.Has(TCAttributes.Name,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheRaven.name"));

            this.Has(IronAttributes.Description,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheRaven.description"));

            // Arryn is given an explicit 0 rather than left unset, so the attribute still exists
            // on this archetype.
            this.Has(IronAttributes.AFFCArrynPoints,0);
            this.Has(IronAttributes.AFFCBaratheonPoints,1);
            this.Has(IronAttributes.AFFCLannisterPoints,1);
            this.Has(IronAttributes.AFFCStarkPoints,1);

            this.Has(IronAttributes.CardFrame,CardFrames.PrivateObjective);
            this.Has(IronAttributes.AbilityIDs,new List<AbilityID>{
                AFFCTheRavenAbility.AbilityID
            });
            // A one-entry tag list holding OwnMessengerRaven.
            this.Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> {
                AFFCObjectiveTags.OwnMessengerRaven
            });
        }

    }
}
