/*
 * Defines the FlintsFinger land node, archetype id 178, with no power or supply, a castle but no
 * port or stronghold, and four neighbours.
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
    
    public class FlintsFingerMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(178L);

        // archetypeo template factory data
        public FlintsFingerMapNode()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.FlintsFinger);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.FlintsFinger"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 0);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            // Castle and stronghold are separate flags; this node sets only the castle flag,
            // whereas Dragonstone and Highgarden set only the stronghold flag.
            this.Has<bool?>(IronAttributes.HasCastle, true);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // GreywaterWatch and IronmansBay both list this node back, so the links run both ways;
            // each list is written separately, so an edit here leaves theirs unchanged.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				BayofIceMapNode.archID,
				GreywaterWatchMapNode.archID,
				SunsetSeaMapNode.archID,
				IronmansBayMapNode.archID
			});

        }
  
     
    }

}
