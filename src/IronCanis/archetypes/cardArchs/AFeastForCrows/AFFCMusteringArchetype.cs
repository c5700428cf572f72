/*
 * Defines a phase-1 Westeros card flagged as a wildling attack that reuses MusteringAbility from
 * the Westeros ability set. Canis types are written fully qualified because the file imports no
 * Canis namespaces.
 */
using IronCanis.data.attributes;
using IronCanis.data;
using System.Collections.Generic;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCMustering : IronArchetype
    {
        public static Canis.utils.ids.ArchetypeID archID = new Canis.utils.ids.ArchetypeID(287);
        public AFFCMustering() : base()
        {
            // Assigned before ArchID is recorded so that the attribute copies this card's id.
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(Canis.attributes.TCAttributes.Name, new Canis.utils.localization.LocalizableText("mustering.title"));
            Has(IronAttributes.Description, new Canis.utils.localization.LocalizableText("mustering.description"));
            Has(IronAttributes.Image, "T_crd_westeros_affcmustering");
            Has(IronAttributes.Phase, 1);


            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);

            Has(IronAttributes.AbilityIDs, new List<Canis.utils.ids.AbilityID>()
            {
                MusteringAbility.AbilityID,
            });
        }
    }
}
