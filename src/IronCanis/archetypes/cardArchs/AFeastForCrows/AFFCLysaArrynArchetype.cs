/*
 * Defines a zero-strength Arryn house card whose effect comes from its single ability, which the
 * ability hook tags to resolve after combat. The constructor records attributes; onAbilityCreated
 * receives an ability with its index and tags it only when the index is 0.
 */
using IronCanis.data.attributes;
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils;
using IronCanis.match.entities;
using Canis.entities;
using IronCanis.match;
using IronCanis.data;
using UnityEngine;
using Canis.attributes;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCLysaArryn : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(262);

        public AFFCLysaArryn() : base()
        {
            // Assigned first, because the ArchID attribute on the next line copies archetypeID.
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("affc_lysaarryn.name"));
            Has(IronAttributes.Description, new LocalizableText("affc_lysaarryn.description"));
            Has(IronAttributes.Image, "T_crd_3_arryn_lysa");
            Has(IronAttributes.Strength, 0);

            Has(IronAttributes.House, FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, CardFrames.House);

            Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                AFFC_LysaArrynAbility.AbilityID
            });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Any index other than 0 leaves the ability untouched, and index 0 is the only entry
            // AbilityIDs lists.
            if (index == 0) ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.AfterCombat);
        }
    }
}
