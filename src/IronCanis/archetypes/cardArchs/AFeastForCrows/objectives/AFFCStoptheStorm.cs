
/*
 * Describes a private objective card as data set in its constructor: ID, localized name and
 * description, four house point values, its frame, a passive ability and one objective area node.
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
    public class AFFCStoptheStorm : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(320L);

        public AFFCStoptheStorm() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            // Relies on archetypeID being set first.
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCStoptheStorm.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCStoptheStorm.description"));
            Has(IronAttributes.AFFCArrynPoints, 1);
            // Baratheon is set to an explicit 0 rather than left unset, so the attribute exists on
            // this card with value 0.
            Has(IronAttributes.AFFCBaratheonPoints, 0);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            // Stark's 3 is the largest of the four values here.
            Has(IronAttributes.AFFCStarkPoints, 3);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);//Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCStoptheStormAbility.AbilityID });  //Passive Ability(ies)
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
            {
                IronNodeIndex.StormsEnd
            });
        }
    }
}
