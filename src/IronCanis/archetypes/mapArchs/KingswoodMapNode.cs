/*
 * Defines the Kingswood land node, archetype id 185, with power 1, supply 1, no port, castle or
 * stronghold, and six neighbours registered through Has.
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
    
    public class KingswoodMapNode : IronMapNodeArchetype 
    {
        public static ArchetypeID archID = new ArchetypeID(185);

        // archetypeo template factory data
        public KingswoodMapNode()
        {
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Kingswood);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Kingswood"));
            // Power and supply are both 1, as in PrincesPass.
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // KingsLanding's list names this node as well, so the pair is mutual; each side is
            // edited separately and must be kept in step by hand.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
			{
				TheReachMapNode.archID,
				KingsLandingMapNode.archID,
				BlackwaterBayMapNode.archID,
				ShipbreakerBayMapNode.archID,
				StormsEndMapNode.archID,
				TheBonewayMapNode.archID
			});

        }
  
     
    }

}
