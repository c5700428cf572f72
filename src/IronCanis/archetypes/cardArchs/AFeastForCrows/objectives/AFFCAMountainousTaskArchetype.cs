/*
 * Defines a private objective card with per-house point values, one ability and a single board
 * area, The Eyrie. Like the other archetypes, it only records fixed attributes in its constructor.
 */
using IronCanis.abilities.AFeastForCrows.objectives;
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives
{
public class AFFCAMountainousTask : IronArchetype
{
        public static Canis.utils.ids.ArchetypeID archID = new Canis.utils.ids.ArchetypeID(299);
        public AFFCAMountainousTask() : base()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new Canis.utils.localization.LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAMountainousTask.name"));
            Has(IronAttributes.Description, new Canis.utils.localization.LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAMountainousTask.description"));

            // Arryn gets 0 here, Lannister gets the most at 4, and Baratheon and Stark get 3 each.
            Has(IronAttributes.AFFCArrynPoints, 0);
            Has(IronAttributes.AFFCBaratheonPoints, 3);
            Has(IronAttributes.AFFCLannisterPoints, 4);
            Has(IronAttributes.AFFCStarkPoints, 3);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<Canis.utils.ids.AbilityID>()
            {
                AFFCAMountainousTaskAbility.AbilityID,
            });
            // A single-entry list, built fresh per instance, so anything reading this card's
            // objective areas finds only The Eyrie.
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>() 
            {
                IronNodeIndex.TheEyrie
            });
        }
    }
}
