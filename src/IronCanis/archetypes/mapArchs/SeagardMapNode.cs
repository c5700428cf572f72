/*
 * Declares Seagard as a land node with a stronghold, power 1 and supply 1. The constructor writes
 * each property as an attribute keyed by IronAttributes or TCAttributes and ends with its five
 * neighbor IDs.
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
    public class SeagardMapNode : IronMapNodeArchetype
    {
        /// <summary>
        /// Fixed ID 194; other archetypes, such as RiverrunMapNode, use it to list Seagard as a
        /// neighbor.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(194);

        public SeagardMapNode()
            : base()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Seagard);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Seagard"));
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            // HasPort is false, so no PortSeaDirection is registered, even though
            // IronmansBayMapNode is a neighbor.
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, true);
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                IronmansBayMapNode.archID,
                GreywaterWatchMapNode.archID,
                MoatCailinMapNode.archID,
                RiverrunMapNode.archID,
                TheTwinsMapNode.archID
            });
        }
    }
}
