
/*
 * Describes a private objective card as fixed data: the constructor sets the card's ID, localized
 * name and description, four house point values, its frame, a passive ability and a MostPorts
 * objective tag, all through Has.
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
    public class AFFCMercantileVentures : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(306L);

        public AFFCMercantileVentures() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            // Reads archetypeID, so it has to come after the assignment on the line above.
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCMercantileVentures.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCMercantileVentures.description"));
            // Arryn's 2 is the largest of the four house values; Baratheon, Lannister and Stark
            // each get 1.
            Has(IronAttributes.AFFCArrynPoints, 2);
            Has(IronAttributes.AFFCBaratheonPoints, 1);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AFFCStarkPoints, 1);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);//Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{ AFFCMercantileVenturesAbility.AbilityID});  //Passive Ability(ies)
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags> { AFFCObjectiveTags.MostPorts });

        }
    }
}
