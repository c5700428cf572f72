/*
 * Describes the Yronwood map node as an IronMapNodeArchetype with ID 219. Its constructor records
 * through Has its IronNodeIndex, name key, zero power and supply, land type, the castle and
 * stronghold flags and six neighbouring node archetypes.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using System.Collections.Generic;

namespace IronCanis.archetypes.mapArchs
{
    public class YronwoodMapNode : IronMapNodeArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(219);

        public YronwoodMapNode() : base()
        {
            archetypeID = archID;

            // This line reads archetypeID, so it has to come after the assignment above.
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.Yronwood);
            Has(TCAttributes.Name, new LocalizableText("mapNode.Yronwood"));

            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 0);

            Has(IronAttributes.IronType, IronTypes.Land);

            // With HasPort false, no PortSeaDirection attribute is recorded for this node.
            Has(IronAttributes.HasPort, false);

            Has(IronAttributes.HasCastle, true);
            Has(IronAttributes.HasStronghold, false);

            // The six neighbours are referenced through each node class's static archID and listed
            // in the order written.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID>
            {
                StarfallMapNode.archID,
                PrincesPassMapNode.archID,
                TheBonewayMapNode.archID,
                SeaofDorneMapNode.archID,
                SunspearMapNode.archID,
                SaltShoreMapNode.archID,
            });
        }
    }
}
