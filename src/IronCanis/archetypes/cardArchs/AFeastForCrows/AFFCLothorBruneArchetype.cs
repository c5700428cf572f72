/*
 * Defines a one-strength Arryn house card with no description and no ability list; beyond its
 * strength it carries only a fortification value and a sword value, each 1, set in the
 * constructor.
 */
using IronCanis.data.attributes;
using Canis.utils.ids;
using Canis.utils;
using IronCanis.match.entities;
using Canis.entities;
using IronCanis.match;
using IronCanis.data;
using UnityEngine;
using Canis.attributes;
using Canis.utils.localization;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCLothorBrune : IronArchetype
    {
        /// <summary>
        /// Static and shared; the constructor writes it into archetypeID before the ArchID
        /// attribute reads that field.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(264);
        public AFFCLothorBrune() : base()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("affc_lothorbrune.name"));
            Has(IronAttributes.Image, "T_crd_3_arryn_lothor");
            Has(IronAttributes.Strength, 1);

            Has(IronAttributes.House, FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, CardFrames.House);
            Has(IronAttributes.Fortifications, 1);
            Has(IronAttributes.Swords, 1);
        }
    }
}
