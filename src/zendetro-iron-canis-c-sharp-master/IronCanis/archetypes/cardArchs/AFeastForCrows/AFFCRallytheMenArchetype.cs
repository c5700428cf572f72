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
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCRallytheMen : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(284);
        public AFFCRallytheMen() : base()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("rallythemen.title"));
            Has(IronAttributes.Description, new LocalizableText("rallythemen.description"));
            Has(IronAttributes.Image, "T_crd_westeros_rallythemen");
            Has(IronAttributes.Phase, 1);

            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);

            Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                AFFC_RallytheMenAbility.AbilityID,
            });
        }
    }
}
