/*
 * Defines the Boneway map node: a land region worth one power and no supply. It has no port,
 * castle or stronghold, and borders seven nodes given by their archetype IDs.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.localization;
using Canis.utils.ids;
using System.Collections.Generic;
using System;

namespace IronCanis.archetypes.mapArchs
{
    public class TheBonewayMapNode : IronMapNodeArchetype
    {
        public TheBonewayMapNode()
        {
            // The field is set first because the next call reads it to fill the ArchID attribute.
            // If the order were reversed, that attribute would get the field's earlier value.
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.TheBoneway);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheBoneway"));
            Has(IronAttributes.Power, 1);
            Has(IronAttributes.Supply, 0);
            Has(IronAttributes.IronType, IronTypes.Land);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            // Each entry reads another node class's static archID, so none of those classes needs
            // an instance.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { PrincesPassMapNode.archID, DornishMarchesMapNode.archID, TheReachMapNode.archID, KingswoodMapNode.archID, StormsEndMapNode.archID, SeaofDorneMapNode.archID, YronwoodMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(204);


    }
}
