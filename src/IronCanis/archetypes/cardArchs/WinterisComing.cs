/*
 * Declares two Westeros-framed card archetypes that share title, description, image and ability.
 * They differ only in archetype ID, 67 or 68, and in phase, 1 or 2. Each class keeps its own
 * static archID, so the two cards stay distinct by ID even though their text and ability are
 * identical.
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
    public class WinterisComing : IronArchetype
    {
        /// <summary>
        /// Kept apart from WinterisComingTwo.archID; each class's constructor copies only its own
        /// static into archetypeID and the ArchID attribute.
        /// </summary>
        public  static ArchetypeID archID = new ArchetypeID(67);

        public WinterisComing()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("winteriscoming.title"));
            this.Has(IronAttributes.Description, new LocalizableText("winteriscoming.description"));

            this.Has(IronAttributes.Image, "T_crd_westeros_winteriscoming");
            this.Has(IronAttributes.Phase, 1);
            this.Has(IronAttributes.CardFrame, CardFrames.Westeros);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                WinterisComingAbility.AbilityID
            });

        }
    }

    /// <summary>
    /// The phase is fixed in each constructor, so the phase 2 version is a separate class with its
    /// own ID, 68.
    /// </summary>
    public class WinterisComingTwo : IronArchetype
    {
        public  static ArchetypeID archID = new ArchetypeID(68);

        public WinterisComingTwo()
        {
            this.archetypeID = archID;

            this.Has(IronAttributes.ArchID, archetypeID);
            this.Has(TCAttributes.Name, new LocalizableText("winteriscoming.title"));
            this.Has(IronAttributes.Description, new LocalizableText("winteriscoming.description"));

            this.Has(IronAttributes.Image, "T_crd_westeros_winteriscoming");
            // The only attribute value besides the ID that differs from WinterisComing, which sets
            // phase 1.
            this.Has(IronAttributes.Phase, 2);
            this.Has(IronAttributes.CardFrame, CardFrames.Westeros);

            this.Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                WinterisComingAbility.AbilityID
            });

        }
    }
}
