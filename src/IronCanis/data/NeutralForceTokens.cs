/*
 * Builds the list of neutral force token archetype IDs for a match from its setup data. A fixed
 * base of 21 IDs is always present, and the two expansion flags in IronMatchInitData decide which
 * of five more IDs are appended. A new list is returned on each call, so callers may change it
 * freely.
 */
using System.Collections.Generic;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.match;

namespace IronCanis.data {
    using IronCanis.archetypes;
    using neutralForceTokens = IronCanis.archetypes.neutralForceTokens;

    public static class NeutralForceTokens
    {
        public static List<ArchetypeID> tokens(IronMatchInitData imid)
        {
            // The base IDs come first in this order, and any flag-dependent IDs are appended after
            // them.
            var tokenIDs = new List<ArchetypeID>
            {
                neutralForceTokens.ThreeTowersOne.archID,
                neutralForceTokens.ThreeTowersTwo.archID,
                neutralForceTokens.Pyke.archID,
                neutralForceTokens.DornishMarchesOne.archID,
                neutralForceTokens.DornishMarchesTwo.archID,
                neutralForceTokens.HighGarden.archID,
                neutralForceTokens.YronwoodOne.archID,
                neutralForceTokens.YronwoodTwo.archID,
                neutralForceTokens.PrincesPassOne.archID,
                neutralForceTokens.PrincesPassTwo.archID,
                neutralForceTokens.OldtownOne.archID,
                neutralForceTokens.OldtownTwo.archID,
                neutralForceTokens.TheBonewayOne.archID,
                neutralForceTokens.TheBonewayTwo.archID,
                neutralForceTokens.StarfallOne.archID,
                neutralForceTokens.StarfallTwo.archID,
                neutralForceTokens.TheEyrieTwo.archID,
                neutralForceTokens.SunspearOne.archID,
                neutralForceTokens.SunspearTwo.archID,
                neutralForceTokens.SaltShoreOne.archID,
                neutralForceTokens.SaltShoreTwo.archID
            };
            // Counts: with neither flag there are 26 IDs, with only DanceWithDragons 25, with only
            // FeastForCrows 22, and with both 21.
            if (!imid.DanceWithDragons)
            {
                tokenIDs.Add(neutralForceTokens.KingsLandingTwo.archID);
            }

            if (!imid.FeastForCrows)
            {
                tokenIDs.Add(neutralForceTokens.StormsEndOne.archID);
                tokenIDs.Add(neutralForceTokens.StormsEndTwo.archID);
                tokenIDs.Add(neutralForceTokens.KingsLandingOne.archID);
                tokenIDs.Add(neutralForceTokens.TheEyrieOne.archID);
            }
            return tokenIDs;
        }
    }
}
