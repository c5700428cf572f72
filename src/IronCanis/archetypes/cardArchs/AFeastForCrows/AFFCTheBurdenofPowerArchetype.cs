/*
 * Describes a phase-1 Westeros card that, unlike the other Westeros cards in this folder, sets no
 * wildling-attack flag; its effect comes from the single ability listed, and the constructor only
 * records attributes.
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
using IronCanis.abilities.AFeastForCrows;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCTheBurdenofPower : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(285);
        public AFFCTheBurdenofPower() : base()
        {
            // Needed before the ArchID line, which reads archetypeID to fill the attribute.
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("theburdenofpower.title"));
            Has(IronAttributes.Description, new LocalizableText("theburdenofpower.description"));
            Has(IronAttributes.Image, "T_crd_westeros_theburdenofpower");
            Has(IronAttributes.Phase, 1);

            Has(IronAttributes.CardFrame, CardFrames.Westeros);

            Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                AFFC_TheBurdenofPowerAbility.AbilityID,
            });
        }
    }
}
