/*
 * Declares a phase 3 Westeros-framed card with a single ability; the constructor sets its text,
 * image, phase and frame attributes.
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
    public class WildlingsAttack : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(66);

        public WildlingsAttack()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("wildlingsattack.title"));
            this.Has(IronAttributes.Description, new LocalizableText("wildingsattack.description"));

            this.Has(IronAttributes.Image, "T_crd_westeros_wildlingsattack");
			this.Has(IronAttributes.Phase, 3);
			this.Has(IronAttributes.CardFrame, CardFrames.Westeros);

            // Unlike WebofLies, this card sets no IsWildlingAttack attribute in its constructor;
            // the only extra attribute it carries is its one ability ID.
            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                WildlingsAttackAbility.AbilityID
            });

        }

	}
}
