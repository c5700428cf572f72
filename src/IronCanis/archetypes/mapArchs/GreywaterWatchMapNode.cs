/*
 * Defines the GreywaterWatch land node, archetype id 179, with supply 1, power 0, no port, castle
 * or stronghold, and five neighbours registered through Has.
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
    
    public class GreywaterWatchMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(179L);

        // archetypeo template factory data
        public GreywaterWatchMapNode()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.GreywaterWatch);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.GreywaterWatch"));
            // Power and supply are independent counts; here only supply is set to 1.
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // FlintsFinger, IronmansBay and MoatCailin each include this node in their own lists,
            // matching the entries here.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				BayofIceMapNode.archID,
				FlintsFingerMapNode.archID,
				MoatCailinMapNode.archID,
				IronmansBayMapNode.archID,
				SeagardMapNode.archID
			});

        }
  
     
    }

}
