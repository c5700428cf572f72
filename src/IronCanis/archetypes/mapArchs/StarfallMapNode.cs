/*
 * Sets up Starfall as a land node with a castle but no stronghold or port, power 0, supply 1, and
 * five neighbors.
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
    public class StarfallMapNode : IronMapNodeArchetype
    {
        /// <summary>
        /// The value 198 is what neighbor lists and the ArchID attribute carry for Starfall.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(198);

        public StarfallMapNode()
            : base()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Starfall);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Starfall"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            // Starfall is one of two nodes in this group with HasCastle true; the other is
            // StormsEndMapNode.
            this.Has<bool?>(IronAttributes.HasCastle, true);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // Includes SaltShoreMapNode, which lists Starfall back.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                WestSummerSeaMapNode.archID,
                PrincesPassMapNode.archID,
                YronwoodMapNode.archID,
                SaltShoreMapNode.archID,
                EastSummerSeaMapNode.archID
            });
        }
    }
}
