/*
 * Defines the Harrenhal land node, archetype id 180, with power 1, supply 0, a castle, no port or
 * stronghold, and four neighbours.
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
    
    public class HarrenhalMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(180L);

        // archetypeo template factory data
        public HarrenhalMapNode()
        {
            // archID is static, so every instance of this class carries the same archetypeID.
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Harrenhal);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Harrenhal"));
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 0);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            // Castle true and stronghold false, the same split as in FlintsFinger and MoatCailin.
            this.Has<bool?>(IronAttributes.HasCastle, true);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // A new list is built on each constructor call, so instances never share one list
            // object.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				RiverrunMapNode.archID,
				StoneySeptMapNode.archID,
				BlackwaterMapNode.archID,
				CrackclawPointMapNode.archID
			});

        }
  
     
    }

}
