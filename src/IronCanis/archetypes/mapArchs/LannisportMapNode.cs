/*
 * Defines the Lannisport land node, archetype id 186, with supply 2, power 0, a port, a stronghold
 * but no castle, and four neighbours.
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
    
    public class LannisportMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(186);

        // archetypeo template factory data
        public LannisportMapNode()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Lannisport);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Lannisport"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 2);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            // The port flag is paired with PortSeaDirection on the next line; the nodes here with
            // HasPort false never register a direction.
            this.Has<bool?>(IronAttributes.HasPort, true);
            // The port opens onto TheGoldenSound, which is also the first entry in the neighbour
            // list below.
            this.Has<ArchetypeID>(IronAttributes.PortSeaDirection, TheGoldenSoundMapNode.archID);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, true);
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				TheGoldenSoundMapNode.archID,
				RiverrunMapNode.archID,
				StoneySeptMapNode.archID,
				SearoadMarchesMapNode.archID
			});

        }
  
     
    }

}
