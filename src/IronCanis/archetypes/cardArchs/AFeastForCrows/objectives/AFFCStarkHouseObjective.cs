/*
 * Describes a public objective card for the Stark house: the constructor stores its ID, name and
 * description, the house, its frame, one Stark point value, its passive ability, two objective
 * tags and one objective area.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows.objectives;
using IronCanis.data;
using IronCanis.data.attributes;
using UnityEngine;
using System.Collections.Generic;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives
{
    public class AFFCStarkHouseObjective : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(294L);

        public AFFCStarkHouseObjective() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("AFFCStarkHouseObjective.name"));
            Has(IronAttributes.Description, new LocalizableText("AFFCStarkHouseObjective.description"));
            Has(IronAttributes.House, FamilyHouses.Stark);
            Has(IronAttributes.CardFrame, CardFrames.PublicObjective);//Public Objective Frame
            Has(IronAttributes.AFFCStarkPoints, 1);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCHouseStarkAbility.AbilityID });  //Passive Ability(ies)
            // This card sets both ObjectiveTags and AFFCObjectiveAreas, the only card here that
            // does; the tags are MostCastles and MostStrongholds.
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags>
            {
                AFFCObjectiveTags.MostCastles,
                AFFCObjectiveTags.MostStrongholds
            });
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
            {
                IronNodeIndex.Winterfell
            });

        }
    }
}
