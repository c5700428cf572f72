
/*
 * Describes a private objective card as constructor-set attributes: ID, localized name and
 * description, a value of 1 for each of four houses, its frame, a passive ability and a MostLand
 * objective tag.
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
    public class AFFCSpreadingtheWealth : IronArchetype
    {
        /// <summary>
        /// Shared by all instances; each constructor copies this value, 300, into archetypeID.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(300L);

        public AFFCSpreadingtheWealth() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCSpreadingtheWealth.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCSpreadingtheWealth.description"));
            Has(IronAttributes.AFFCArrynPoints, 1);
            Has(IronAttributes.AFFCBaratheonPoints, 1);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AFFCStarkPoints, 1);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);//Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCSpreadingtheWealthAbility.AbilityID });  //Passive Ability(ies)
            // Uses the same MostLand tag as AFFCLandGrab, so the tag alone does not tell the two
            // cards apart; their IDs and abilities do.
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> { AFFCObjectiveTags.MostLand });

        }
    }
}
