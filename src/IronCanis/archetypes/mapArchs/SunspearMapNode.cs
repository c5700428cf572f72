/*
 * Sets up Sunspear as a land node with a stronghold and a port onto EastSummerSeaMapNode, power 1
 * and supply 1, plus four neighbor IDs.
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
    public class SunspearMapNode : IronMapNodeArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(202);

        public SunspearMapNode()
            : base()
        {
            // Set before the Has calls so the ArchID attribute stores 202.
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Sunspear);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Sunspear"));
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, true);
            // Present because HasPort is true; EastSummerSeaMapNode also appears in the neighbor
            // list below.
            this.Has<ArchetypeID>(IronAttributes.PortSeaDirection, EastSummerSeaMapNode.archID);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, true);
            // SeaofDorneMapNode and SaltShoreMapNode list Sunspear back, so those links hold in
            // both directions.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                SeaofDorneMapNode.archID,
                YronwoodMapNode.archID,
                SaltShoreMapNode.archID,
                EastSummerSeaMapNode.archID
            });
        }
    }
}
