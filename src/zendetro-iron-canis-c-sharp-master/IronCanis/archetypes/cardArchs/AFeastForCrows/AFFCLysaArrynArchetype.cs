using IronCanis.data.attributes;
using System.Collections.Generic;
using Canis.match;
using Canis.utils.ids;
using Canis.match.entities.zones;
using Canis.utils;
using Canis.match.entities.zones.areaTypes;
using IronCanis.match.entities;
using IronCanis.match.entities.cards;
using IronCanis.interactions;
using IronCanis.match.entities.markers;
using Canis.match.entities.zones.cardTypes;
using Canis.match.entities.zones.cellTypes;
using Canis.match.entities.markers;
using Canis.abilities;
using Canis.entities;
using IronCanis.abilities._common;
using IronCanis.match;
using Canis.cards;
using Canis.metrics;
using IronCanis.data;
using UnityEngine;
using Canis.attributes;
using Canis.match.interaction;
using Canis.ui.match.actions;
using Canis.ui.match.pages;
using Canis.utils.localization;
using Canis.ui.match;
using Canis.ui.animations;
using IronCanis.abilities.AFeastForCrows;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCLysaArryn : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(262);

        public AFFCLysaArryn() : base()
        {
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
            if (index == 0) ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.AfterCombat);
        }
    }
}
