
/*
 * Describes a private objective card as constructor-set data: ID, localized name and description,
 * per-house point values, its frame, a passive ability and an OwnValyrianSteelBlade objective tag.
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
    public class AFFCTheBlade : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(312L);

        public AFFCTheBlade() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            // Has to come after the assignment above, as it stores the current archetypeID.
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheBlade.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCTheBlade.description"));
            Has(IronAttributes.AFFCArrynPoints, 1);
            Has(IronAttributes.AFFCBaratheonPoints, 1);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            // Stark is set to an explicit 0 while the other three houses get 1.
            Has(IronAttributes.AFFCStarkPoints, 0);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);//Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCTheBladeAbility.AbilityID });  //Passive Ability(ies)
            // A single tag, with no AFFCObjectiveAreas attribute set on this card.
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> { AFFCObjectiveTags.OwnValyrianSteelBlade });//Require ObjectiveTags       

        }
    }
}
