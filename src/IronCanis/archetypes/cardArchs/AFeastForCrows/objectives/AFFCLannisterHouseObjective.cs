/*
 * Describes a public objective card tied to the Lannister house: the constructor stores its ID,
 * name and description, the house, its frame, one Lannister point value, its passive ability and
 * the map areas it targets.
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
    public class AFFCLannisterHouseObjective : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(293L);

        public AFFCLannisterHouseObjective() : base()
        {
            //Add Archetype ID
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);

            //Add Attributes
            Has(TCAttributes.Name, new LocalizableText("AFFCLannisterHouseObjective.name"));
            Has(IronAttributes.Description, new LocalizableText("AFFCLannisterHouseObjective.description"));
            Has(IronAttributes.House, FamilyHouses.Lannister);
            Has(IronAttributes.CardFrame, CardFrames.PublicObjective);           //Public Objective Frame
            // Only the Lannister points attribute is set; the other three house point attributes
            // are not set on this card.
            Has(IronAttributes.AFFCLannisterPoints, 1);
            Has(IronAttributes.AbilityIDs, new List<AbilityID> { AFFCHouseLannisterAbility.AbilityID }); //Passive Ability(ies) 
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
            {
                IronNodeIndex.KingsLanding,
                IronNodeIndex.Lannisport
            });
        }
    }
}
