
/*
 * Describes a private objective card purely as data: the constructor stores its ID, localized name
 * and description, one point value per house, its frame, its passive ability and one objective tag
 * through Has.
 */
using Canis.utils.localization;
using IronCanis.data.attributes;
using Canis.attributes;
using IronCanis.abilities.AFeastForCrows.objectives;
using IronCanis.data;
using UnityEngine;
using Canis.utils.ids;
using System.Collections.Generic;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives
{
    public class AFFCLandGrab : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(317L);

        public AFFCLandGrab() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            // Must follow the assignment above, since it reads archetypeID; reversed, the ArchID
            // attribute would hold the field's earlier value.
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCLandGrab.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCLandGrab.description"));
            Has(IronAttributes.AFFCArrynPoints, 1);
            // Baratheon gets 2, the highest of the four house values here; the rest are 1.
            Has(IronAttributes.AFFCBaratheonPoints, 2);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AFFCStarkPoints, 1);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);           //Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCLandGrabAbility.AbilityID }); //Passive Ability(ies)
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> { AFFCObjectiveTags.MostLand });

        }
    }
}
