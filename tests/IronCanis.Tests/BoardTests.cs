/*
 * Checks the map data. FullMap lists no node twice, and each listed ID resolves to an archetype
 * carrying that same ID. Every neighbour link is mutual: if a node names a neighbour, that
 * neighbour names it back.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.archetypes;
using IronCanis.data;
using Xunit;

namespace IronCanis.Tests
{
	public class BoardTests
	{
		[Fact]
		public void EveryMapNodeComesFromItsArchetypeAndItsNeighboursNameItBack()
		{
			var archetypes = IronArchetypes.Instance;
			Assert.Equal(FullMap.nodes.Count, FullMap.nodes.Distinct().Count());
			foreach (var id in FullMap.nodes)
			{
				var node = archetypes.Get(id);
				Assert.NotNull(node);
				Assert.Equal(id, node.ArchetypeID);
				foreach (var neighbour in node.GetAttributeValue(TCAttributes.NeighborArchs, new List<ArchetypeID>()))
					Assert.Contains(id, archetypes.Get(neighbour).GetAttributeValue(TCAttributes.NeighborArchs, new List<ArchetypeID>()));
			}
		}
	}
}
