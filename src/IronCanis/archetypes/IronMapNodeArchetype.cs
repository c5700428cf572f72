/*
 * Builds map-node entities from the attributes held on this archetype. The match-time
 * constructEntity reads each attribute with a fallback and creates an IronMapNode under parent. It
 * adds Port, Castle or Stronghold child entities when their flags are true, then copies House,
 * stats, name, type, neighbor list and archetype ID onto the node. Build calls that overload
 * directly, while the SerializedEntity overload rebuilds the node from se and copies nothing from
 * the archetype.
 */
using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.archetypes {
    public class IronMapNodeArchetype : IronArchetype {
        public override Entity Build(Canis.Match m, PlayerEntity owner, Entity parent) {
            return constructEntity(m, owner, parent);
        } // end of Build()

        protected override Entity constructEntity(Canis.Match m, PlayerEntity owner, Entity parent) {
            // Falls back to NONAMEFOUND when no Name attribute is set; the same value later goes
            // onto the node, and its string form names the IronMapNode.
            LocalizableText name = GetAttributeValue(TCAttributes.Name, new LocalizableText("NONAMEFOUND"));

            IronMapNode node = new IronMapNode(m, (string)name);
            node.MoveTo(parent);

            // Port
            if (GetAttributeValue(IronAttributes.HasPort, false)) {
                node.Has(IronAttributes.HasPort, true);
                // Unlike the other reads, this one has no default, so a node flagged HasPort
                // relies on PortSeaDirection being set as well.
                node.Has(IronAttributes.PortSeaDirection, GetAttribute<ArchetypeID>(IronAttributes.PortSeaDirection).Value);
                // Build a port entity
                Entity port = new Entity(m, "Port").MoveTo(node);
                port.Has(IronAttributes.IronType, IronTypes.Port);
                // Only the port child is kept in a field on the node; the Castle and Stronghold
                // entities below are not stored in one.
                node.Port = port;
            } // end if (GetAttributeValue(IronAttributes.HasPort, false)) {

            // Castle
            if (GetAttributeValue(IronAttributes.HasCastle, false)) {
                // it is true, add an entity with fort
                _ = new Entity(m, "Castle").MoveTo(node).
                    Has(IronAttributes.IronType, IronTypes.Castle);
            } // end if (GetAttributeValue(IronAttributes.HasCastle, false)) {

            // Stronghold
            if (GetAttributeValue(IronAttributes.HasStronghold, false)) {
                // it is true, add an entity with fort
                _ = new Entity(m, "Stronghold").MoveTo(node).
                    Has(IronAttributes.IronType, IronTypes.Stronghold);
            } // end if (GetAttributeValue(IronAttributes.HasStronghold, false)) {

            // House
            FamilyHouses house = GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            // None stands for no house, so the attribute is left off the node rather than stored
            // as None.
            if (house != FamilyHouses.None) {
                node.Has(IronAttributes.House, house);
            } // end if (house != FamilyHouses.None) {

            // Stats
            node.Has(IronAttributes.Power, GetAttributeValue(IronAttributes.Power, 0));
            // Supply defaults to 0, and Index below defaults to IronNodeIndex.None, so each node
            // built here carries both even when the archetype omits them.
            node.Has(IronAttributes.Supply, GetAttributeValue(IronAttributes.Supply, 0));
            node.Has(IronAttributes.Index, GetAttributeValue(IronAttributes.Index, IronNodeIndex.None));

            // Attributes
            node.Has(TCAttributes.Name, name);
            node.Has(IronAttributes.IronType, GetAttributeValue(IronAttributes.IronType, IronTypes.None));
            node.Has(TCAttributes.NeighborArchs, GetAttributeValue(TCAttributes.NeighborArchs, new List<ArchetypeID>()));
            // Records which archetype produced the node, taken from the archetypeID field rather
            // than from an attribute.
            node.Has(IronAttributes.ArchID, archetypeID);

            return node;
        } // end consturctEntity()

        public override Entity constructEntity(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent) {
            return new IronMapNode(se, m, parent);
        } // end constructEntity
    } // end of class
} // end of namespace
