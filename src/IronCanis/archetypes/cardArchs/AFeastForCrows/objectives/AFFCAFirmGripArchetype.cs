/*
 * Defines a private objective card with a point value for each of four houses, one ability and two
 * board areas tied to the objective. As with the other archetypes, everything is recorded once in
 * the constructor and never changed here.
 */
using IronCanis.abilities.AFeastForCrows.objectives;
using System.Collections.Generic;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives
{
public class AFFCAFirmGrip : IronArchetype
{
        public static Canis.utils.ids.ArchetypeID archID = new Canis.utils.ids.ArchetypeID(298);
        public AFFCAFirmGrip() : base()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new Canis.utils.localization.LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAFirmGrip.name"));
            Has(IronAttributes.Description, new Canis.utils.localization.LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAFirmGrip.description"));

            // The values differ by house: Stark 3, Arryn 2, and Baratheon and Lannister 1 each.
            Has(IronAttributes.AFFCArrynPoints, 2);
            Has(IronAttributes.AFFCBaratheonPoints, 1);
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AFFCStarkPoints, 3);
            Has(IronAttributes.CardFrame, CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<Canis.utils.ids.AbilityID>()
            {
                AFFCAFirmGripAbility.AbilityID,
            });
            // A new list is built for every instance, so two instances never share one list
            // object.
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>() 
            {
                IronNodeIndex.CrackclawPoint,
                IronNodeIndex.Kingswood
            });
        }
    }
}
