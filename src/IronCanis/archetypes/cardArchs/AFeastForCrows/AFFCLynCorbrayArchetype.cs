/*
 * Defines a two-strength Arryn house card with one sword and no fortifications attribute,
 * description or abilities; the constructor only records these attributes.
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
    public class AFFCLynCorbray : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(266);
        public AFFCLynCorbray() : base()
        {
            // Must come before the ArchID line, which reads this field.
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
