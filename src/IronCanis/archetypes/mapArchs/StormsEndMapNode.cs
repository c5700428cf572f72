/*
 * Defines Storm's End as a land node with a castle and a port onto ShipbreakerBayMapNode. The
 * constructor registers these and its other stats as attributes, then adds five neighbor IDs.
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
    public class StormsEndMapNode : IronMapNodeArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(200);

        public StormsEndMapNode()
            : base()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.StormsEnd);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.StormsEnd"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 0);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, true);
            // Registered only because HasPort is true; portless nodes such as Riverrun skip this
            // attribute. The port's target is also in the neighbor list.
            this.Has<ArchetypeID>(IronAttributes.PortSeaDirection, ShipbreakerBayMapNode.archID);
            this.Has<bool?>(IronAttributes.HasCastle, true);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // SeaofDorneMapNode and ShipbreakerBayMapNode list this node back. The trailing comma
            // after the last entry is allowed in C# collection initializers.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                TheBonewayMapNode.archID,
                KingswoodMapNode.archID,
                ShipbreakerBayMapNode.archID,
                EastSummerSeaMapNode.archID,
                SeaofDorneMapNode.archID,
            });
        }
    }
}
