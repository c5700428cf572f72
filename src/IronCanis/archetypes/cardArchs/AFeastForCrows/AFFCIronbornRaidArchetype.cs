/*
 * Describes a phase-1 Westeros card marked as a wildling attack; its behaviour lives in the one
 * ability named in AbilityIDs, and the constructor just attaches attributes to the archetype.
 */
using IronCanis.data.attributes;
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils;
using IronCanis.match.entities;
using Canis.entities;
using IronCanis.match;
using IronCanis.data;
using UnityEngine;
using Canis.attributes;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCIronbornRaid : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(288);
        public AFFCIronbornRaid() : base()
        {
            // Set first so that the ArchID attribute on the next line receives this card's id
            // rather than whatever archetypeID held before.
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("ironbornraid.title"));
            Has(IronAttributes.Description, new LocalizableText("ironbornraid.description"));
            Has(IronAttributes.Image, "T_crd_westeros_ironbornraid");
            Has(IronAttributes.Phase, 1);

            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);

            Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                AFFC_IronbornRaidAbility.AbilityID,
            });
        }
    }
}
