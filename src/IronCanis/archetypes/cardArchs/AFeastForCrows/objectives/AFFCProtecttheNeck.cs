
/*
 * Describes a private objective card entirely in its constructor: it records the ID, localized
 * name and description, a point value per house, its frame, a passive ability and three map nodes
 * as objective areas.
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
    public class AFFCProtecttheNeck : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(302L);

        public AFFCProtecttheNeck() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            // Must stay after the archetypeID assignment, as it stores that field's current value.
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCProtecttheNeck.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCProtecttheNeck.description"));
            Has(IronAttributes.AFFCArrynPoints, 1);
            // Baratheon's 4 is the highest house value set on any card in this set; the other
            // three houses get 1 here.
            Has(IronAttributes.AFFCBaratheonPoints, 4);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AFFCStarkPoints, 1);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);//Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCProtecttheNeckAbility.AbilityID });  //Passive Ability(ies)
            // Lists three nodes: Seagard, GreywaterWatch and FlintsFinger.
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
            {
                IronNodeIndex.Seagard,
                IronNodeIndex.GreywaterWatch,
                IronNodeIndex.FlintsFinger
            });
        }
    }
}
