/*
 * Defines the IronmansBay sea node, archetype id 182, with no power, supply, port, castle or
 * stronghold, and seven neighbours that mix sea and land nodes.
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
    
    public class IronmansBayMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(182L);

        // archetypeo template factory data
        public IronmansBayMapNode()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.IronmansBay);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.IronmansBay"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 0);
            // Sea type; like EastSummerSea, it sets every count to 0 and every flag to false.
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Sea);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // FlintsFinger and GreywaterWatch both list this node, so those links run both ways;
            // TheGoldenSound here is also the node Lannisport's port opens onto.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				SunsetSeaMapNode.archID,
				PykeMapNode.archID,
				FlintsFingerMapNode.archID,
				GreywaterWatchMapNode.archID,
				SeagardMapNode.archID,
				RiverrunMapNode.archID,
				TheGoldenSoundMapNode.archID
			});

        }
  
     
    }

}
