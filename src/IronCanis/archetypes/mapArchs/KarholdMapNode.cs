/*
 * Defines the Karhold land node, archetype id 183, with power 1, supply 0, no port, castle or
 * stronghold, and three neighbours.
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
    
    public class KarholdMapNode : IronMapNodeArchetype 
    {
        /// <summary>
        /// From here on the id is written as an int literal rather than a long literal such as
        /// 176L; numbering continues from 182 with no gap.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(183);

        // archetypeo template factory data
        public KarholdMapNode()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Karhold);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Karhold"));
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 0);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // Three entries, the fewest among the land nodes here apart from Dragonstone's single
            // neighbour.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				CastleBlackMapNode.archID,
				WinterfellMapNode.archID,
				TheShiveringSeaMapNode.archID
			});

        }
  
     
    }

}
