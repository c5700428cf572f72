/*
 * Describes a sea map node. The constructor stores its ID, index, localization key, zero power and
 * supply, and no port, castle or stronghold as attributes, then lists five neighboring archetypes
 * by their static archID fields.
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
    public class RedwyneStraightsMapNode : IronMapNodeArchetype
    {
        /// <summary>
        /// Other nodes name this one through this static field, as TheArborMapNode does in its
        /// neighbor list.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(191);

        public RedwyneStraightsMapNode()
            : base()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.RedwyneStraits);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.RedwyneStraits"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 0);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Sea);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // Neighbors are stored as ArchetypeID values rather than node objects, so building
            // this list only reads each class's static archID.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                WestSummerSeaMapNode.archID,
                HighgardenMapNode.archID,
                OldtownMapNode.archID,
                ThreeTowersMapNode.archID,
                TheArborMapNode.archID
            });
        }
    }
}
