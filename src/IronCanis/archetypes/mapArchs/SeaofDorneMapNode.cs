/*
 * Describes the Sea of Dorne as a sea node with no power, supply, port, castle or stronghold. Its
 * constructor stores these values and five neighbor IDs as attributes.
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
    public class SeaofDorneMapNode : IronMapNodeArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(195);

        public SeaofDorneMapNode()
            : base()
        {
            // Set before the Has calls so the ArchID attribute stores 195.
            archetypeID = archID;

            this.Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            this.Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.SeaOfDorne);
            // The localization key follows the class's casing, mapNode.SeaofDorne, not the casing
            // of the SeaOfDorne index member.
            this.Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.SeaofDorne"));
            this.Has<int?>(IronAttributes.Power, 0);
            this.Has<int?>(IronAttributes.Supply, 0);
            this.Has<IronTypes?>(IronAttributes.IronType, IronTypes.Sea);
            this.Has<bool?>(IronAttributes.HasPort, false);
            this.Has<bool?>(IronAttributes.HasCastle, false);
            this.Has<bool?>(IronAttributes.HasStronghold, false);
            // StormsEndMapNode and SunspearMapNode name this sea in their lists too, making those
            // links mutual.
            this.Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>()
            {
                TheBonewayMapNode.archID,
                StormsEndMapNode.archID,
                EastSummerSeaMapNode.archID,
                SunspearMapNode.archID,
                YronwoodMapNode.archID
            });
        }
    }
}
