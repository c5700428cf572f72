/*
 * Defines the Dragonstone land node, archetype id 176. Its constructor registers the node's
 * attributes through Has: index, a localized name key, power and supply of 1 each, a port, a
 * stronghold but no castle, and one neighbour.
 */
using System;
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using Google.Protobuf;
using IronCanis.data;
using IronCanis.data.attributes;
using JsonFx.Json;

namespace IronCanis.archetypes.mapArchs
{
    
    public class DragonstoneMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(176L);

        // archetypeo template factory data
        public DragonstoneMapNode()
        {
            // Assigned before the Has calls because the ArchID attribute on the next line is read
            // back from this field.
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Dragonstone);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Dragonstone"));
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, true);
            // The port direction names the node the port opens onto; ShipbreakerBay is also the
            // only entry in the neighbour list below.
            this.Has<ArchetypeID>(IronAttributes.PortSeaDirection, ShipbreakerBayMapNode.archID);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, true);
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				ShipbreakerBayMapNode.archID
			});

        }
  
     
    }

}
