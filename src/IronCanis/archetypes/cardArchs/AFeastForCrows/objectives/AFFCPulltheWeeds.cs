
/*
 * Describes a private objective card as data stored by its constructor: ID, localized name and
 * description, four house point values, its frame, a passive ability and three objective area
 * nodes.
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
    public class AFFCPulltheWeeds : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(308L);

        public AFFCPulltheWeeds() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            // Reads archetypeID, which the previous line sets; the order between them matters.
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCPulltheWeeds.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCPulltheWeeds.description"));
            // Arryn and Stark both get 2 here while Baratheon and Lannister get 1, so two houses
            // tie for the highest value.
            Has(IronAttributes.AFFCArrynPoints, 2);
            Has(IronAttributes.AFFCBaratheonPoints, 1);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AFFCStarkPoints, 2);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);//Private Objective Frame
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCPulltheWeedsAbility.AbilityID });  //Passive Ability(ies)
            // Three nodes, SearoadMarches, Blackwater and TheReach, in a fresh list per instance.
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
            {
                IronNodeIndex.SearoadMarches,
                IronNodeIndex.Blackwater,
                IronNodeIndex.TheReach
            });
        }
    }
}
