/*
 * Defines the Wildling card archetype with ID 2. Its constructor stores the ID, a localized title,
 * a Wildling frame, two description keys and an image name as attributes through Has, then lists
 * three ability IDs for the card in a fixed order.
 */
using System.Collections.Generic;
using IronCanis.match.ai;
using Canis.attributes;
using Canis.utils;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.entities;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.cardArchs;
using IronCanis.abilities.WesterosAbilities;
using Canis.utils.localization;
using Canis.utils.ids;
using IronCanis.match;

namespace IronCanis.archetypes.cardArchs
{
    public class AKingBeyondtheWall : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (2);

		public AKingBeyondtheWall ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("akingbeyondthewall.title"));
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.Wildling);
			// Two text keys are kept, one under Description and one under Description2, for the
			// winning and losing outcomes named in the keys.
			Has (IronAttributes.Description, new LocalizableText ("akingbeyondthewall.winningdescription"));
			Has (IronAttributes.Description2, new LocalizableText ("akingbeyondthewall.losingdescription"));
			Has (IronAttributes.Image, "T_crd_Wildling_akingbeyondthewall");
			Has (IronAttributes.AbilityIDs, new List<AbilityID> () {
                AKingBeyondtheWallAbility0.AbilityID,
                AKingBeyondtheWallAbility1.AbilityID,
                AKingBeyondtheWallAbility2.AbilityID
			});
		}
	}
}
