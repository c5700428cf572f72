/*
 * Defines a Westeros-frame card archetype for phase 2 with one ability, GameofThronesAbility. It
 * does not set IsWildlingAttack, so it lacks that attribute entirely.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class GameofThrones : IronArchetype
    {
        /// <summary>
        /// Static so the ID can be read without an instance.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(21);
            
        public GameofThrones()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("gameofthrones.title"));
            Has(IronAttributes.Description, new LocalizableText("gameofthrones.description"));
            Has(IronAttributes.Image, "T_crd_westeros_gameofthrones");
            Has(IronAttributes.Phase, 2);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{GameofThronesAbility.AbilityID});
        }
    }
}
