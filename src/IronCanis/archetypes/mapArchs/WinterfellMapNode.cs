/*
 * Describes the Winterfell map node as an IronMapNodeArchetype with ID 218. Its constructor
 * records through Has its IronNodeIndex, name key, power and supply, land type, a port facing the
 * Bay of Ice, the castle and stronghold flags and seven neighbouring node archetypes.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using System.Collections.Generic;

namespace IronCanis.archetypes.mapArchs
{
    public class WinterfellMapNode : IronMapNodeArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(218);

        public WinterfellMapNode() : base()
        {
            archetypeID = archID;

            // This line reads archetypeID, so it must follow the assignment above. Moved earlier,
            // it would record whatever value the base constructor left.
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.Winterfell);
            Has(TCAttributes.Name, new LocalizableText("mapNode.Winterfell"));

            Has(IronAttributes.Power, 1);
            Has(IronAttributes.Supply, 1);

            Has(IronAttributes.IronType, IronTypes.Land);

            Has(IronAttributes.HasPort, true);
            // The port's sea is BayofIceMapNode, which also appears in the neighbour list below.
            Has(IronAttributes.PortSeaDirection, BayofIceMapNode.archID);

            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, true);

            // Neighbours are given as other node classes' static archID values, seven in all. The
            // trailing comma adds no entry.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID>
            {
                BayofIceMapNode.archID,
                TheStonyShoreMapNode.archID,
                CastleBlackMapNode.archID,
                KarholdMapNode.archID,
                TheShiveringSeaMapNode.archID,
                WhiteHarborMapNode.archID,
                MoatCailinMapNode.archID,
            });
        }
    }
}
