/*
 * Extension accessors that read typed game attributes off an Entity. Each one falls back to a
 * fixed default (None, Empty, 0 or false) when the attribute is not set, so callers need no
 * absence checks. The list accessors return a fresh empty list when the attribute is absent.
 * NeighborEntities turns the stored neighbour IDs into entities through the match's entity table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Canis.entities;
using Canis.attributes;
using Canis.utils.ids;
using Canis.actions;
using Canis.context;
using Canis;


using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.match.actions;
using IronCanis.data;
using IronCanis.data.attributes;

namespace gamelib.IronCanis.entities
{
    public static class IronEntityExtensions
    {
        public static IronTypes IronType(this Entity self)
        {
            return self.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None);
        }

        public static IronNodeIndex Index(this Entity self)
        {
            return self.GetAttributeValue<IronNodeIndex>(IronAttributes.Index, IronNodeIndex.None);
        }

        public static FamilyHouses House(this Entity self)
        {
            return self.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
        }

        public static FamilyHouses HomeArea(this Entity self)
        {
            return self.GetAttributeValue<FamilyHouses>(IronAttributes.HomeArea, FamilyHouses.None);
        }

        public static int Strength(this Entity self)
        {
            return self.GetAttributeValue<int>(IronAttributes.Strength, 0);
        }

        public static int Power(this Entity self)
        {
            return self.GetAttributeValue<int>(IronAttributes.Power, 0);
        }

        public static bool Routed(this Entity self)
        {
            return self.GetAttributeValue<bool>(IronAttributes.Routed, false);
        }

        /// <summary>
        /// When the attribute is missing, the new list returned is not stored on the entity, so
        /// adding to it changes nothing; when present, the attribute's own Value is returned.
        /// </summary>
        public static List<OrderTypes> OrderTypes(this Entity self)
        {
            return self.GetAttribute<List<OrderTypes>>(IronAttributes.OrderType)?.Value ?? new List<OrderTypes>();
        }

        public static bool HasStar(this Entity self)
        {
            return self.GetAttributeValue<bool>(IronAttributes.HasStar, false);
        }

        public static bool IsActive(this Entity self)
        {
            return self.GetAttributeValue<bool>(IronAttributes.IsActive, false);
        }

        public static bool IsVassal(this Entity self)
        {
            return self.GetAttributeValue<bool>(IronAttributes.IsVassal, false);
        }

        /// <summary>
        /// The stored account ID, or AccountID.Empty when unset, is resolved through the match and
        /// cast directly. A returned entity that is not an IronPlayer throws InvalidCastException,
        /// while a null result passes through the cast as null.
        /// </summary>
        public static IronPlayer IsVassalTo(this Entity self)
        {
            return (IronPlayer)self.Match.GetPlayerEntity(self.GetAttributeValue<AccountID>(IronAttributes.IsVassalTo, AccountID.Empty));
        }

        public static List<AccountID> CommandsVassals(this Entity self)
        {
            return self.GetAttribute<List<AccountID>>(IronAttributes.CommandsVassals)?.Value ?? new List<AccountID>();
        }
        
        /// <summary>
        /// Reads the neighbour list under a TCAttributes key rather than an IronAttributes one.
        /// </summary>
        public static List<EntityID> NeighborEntityIDs(this Entity self)
        {
            return self.GetAttribute<List<EntityID>>(TCAttributes.NeighborEntities)?.Value ?? new List<EntityID>();
        }
        
        /// <summary>
        /// Lookup is deferred: each ID is resolved against Match.Entities only when the sequence is
        /// enumerated, and again on every enumeration.
        /// </summary>
        public static IEnumerable<Entity> NeighborEntities(this Entity self)
        {
            return self.NeighborEntityIDs().Select(eID => self.Match.Entities[eID]);
        }

        public static bool HasPort(this Entity self)
        {
            return self.GetAttributeValue<bool>(IronAttributes.HasPort, false);
        }

        public static ArchetypeID PortSeaDirection(this Entity self)
        {
            return self.GetAttributeValue<ArchetypeID>(IronAttributes.PortSeaDirection, ArchetypeID.Empty);
        }

    }
}
