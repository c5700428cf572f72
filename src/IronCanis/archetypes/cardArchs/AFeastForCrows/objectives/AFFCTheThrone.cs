/*
 * Defines a private objective archetype. The constructor stores its ID, name and description keys,
 * house points of 0 for Baratheon and 1 for Arryn, Lannister and Stark, the private objective
 * frame, its ability ID, and an OwnIronThrone objective tag.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.abilities.AFeastForCrows.objectives;
using Canis.attributes;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives {
    public class AFFCTheThrone : IronArchetype {

        public static ArchetypeID archID = new ArchetypeID(311);

        public AFFCTheThrone() {

            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID,archetypeID);
            this.Has(TCAttributes.Name,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheThrone.name"));

            this.Has(IronAttributes.Description,new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheThrone.description"));

            this.Has(IronAttributes.AFFCArrynPoints,1);
            // Baratheon is given an explicit 0 rather than left unset, so all four point
            // attributes exist on this archetype.
            this.Has(IronAttributes.AFFCBaratheonPoints,0);
            this.Has(IronAttributes.AFFCLannisterPoints,1);
            this.Has(IronAttributes.AFFCStarkPoints,1);

            this.Has(IronAttributes.CardFrame,CardFrames.PrivateObjective);
            this.Has(IronAttributes.AbilityIDs,new List<AbilityID>{
                AFFCTheThroneAbility.AbilityID
            });
            // A one-entry tag list holding OwnIronThrone.
            this.Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> {
                AFFCObjectiveTags.OwnIronThrone
            });
        }

    }
}
