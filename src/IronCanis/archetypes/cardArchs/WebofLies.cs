/*
 * Declares a phase 3 Westeros-framed card with one ability that is also flagged through
 * IsWildlingAttack. WildlingsAttack, the other phase 3 Westeros card here, sets no such flag.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs
{
    public class WebofLies : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(65);

        public WebofLies()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("weboflies.title"));
            this.Has(IronAttributes.Description, new LocalizableText("weboflies.description"));

            this.Has(IronAttributes.Image, "T_crd_westeros_weboflies");
            this.Has(IronAttributes.Phase, 3);
            this.Has(IronAttributes.CardFrame, CardFrames.Westeros);
            // This flag sits on the card archetype itself, not on its ability, and is the only
            // attribute that sets it apart from the other Westeros cards shown here.
            this.Has(IronAttributes.IsWildlingAttack, true);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                WebofLiesAbility.AbilityID
            });

        }
    }
}
