using IronCanis.data.attributes;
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

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCLynCorbray : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(266);
        public AFFCLynCorbray() : base()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("affc_lyncorbray.name"));
            Has(IronAttributes.Image, "T_crd_3_arryn_lyn");
            Has(IronAttributes.Strength, 2);

            Has(IronAttributes.House, FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Swords, 1);
        }
    }
}
