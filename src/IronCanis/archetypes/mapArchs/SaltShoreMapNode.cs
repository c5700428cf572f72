/*
 * Builds the SaltShore land node with power 0, supply 1, no port, castle or stronghold, and four
 * neighbors given by archetype ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis.utils.ids;
using Canis.utils.localization;
using Canis.attributes;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.mapArchs
{
    public class SaltShoreMapNode : IronMapNodeArchetype
    {
        /// <summary>
        /// Initialized when the type is first used, and every SaltShoreMapNode instance copies it
        /// into archetypeID.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(193);

        public SaltShoreMapNode()
            : base()
        {
            // Set first so the ArchID attribute captures this node's ID.
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.SaltShore);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.SaltShore"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // StarfallMapNode and SunspearMapNode also name SaltShore in their lists, so those
            // links run both ways.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                StarfallMapNode.archID,
                YronwoodMapNode.archID,
                SunspearMapNode.archID,
                EastSummerSeaMapNode.archID
            });
        }
    }
}
