/*
 * Defines Pyke as a land map node. The constructor records the node's ID, index, localization key
 * and map stats as attributes through Has, including a port whose sea side is IronmansBayMapNode.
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
    public class PykeMapNode : IronMapNodeArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(190);

        public PykeMapNode()
            : base()
        {
            // Assigned before the Has calls because the ArchID attribute below reads archetypeID;
            // setting it later would store whatever the base constructor left there.
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Pyke);
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Pyke"));
            this.Has<int?>(IronAttributes.Power, 1);
            this.Has<int?>(IronAttributes.Supply, 1);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            this.Has<bool?>(IronAttributes.HasPort, true);
            // The port's sea, IronmansBayMapNode.archID, is also this node's only neighbor in the
            // list below.
            this.Has<ArchetypeID>(IronAttributes.PortSeaDirection, IronmansBayMapNode.archID);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, true);
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                IronmansBayMapNode.archID,
            });
        }
    }
}
