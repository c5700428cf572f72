/*
 * Returns a piece to the place it belongs when discarded, chosen by its IronType. Unit and order
 * types go to the owning player's matching pool. Power tokens go to the shared power pool, and
 * garrisons and neutral force tokens go to the playmat's garrison discard. A type with no
 * destination logs an error and moves nothing.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.match.entities;
using UnityEngine;

namespace IronCanis.match.actions
{
    public class DiscardPiece : Action
    {
        public DiscardPiece(Match match) : base(match)
        {
        }

        public override IEnumerable<Action> execute()
        {
            var type = context.Target.IronType();
            // The owning player is needed only for player-owned pools. For Power, Garrison and
            // NeutralForceToken only the playmat is used.
            var player = (IronPlayer)context.Target.OwningPlayer;
            var ip = (IronPlaymat)Match.Playmat;
            var destination = DiscardDestinationForType(player, ip, type);

            // An unmapped type ends the action without yielding, so the piece stays where it is.
            if (destination == null)
            {
                Debug.LogError(
                    $"Attempted to discard a non-discardable piece {context.Target} of IronType {type}");
                yield break;
            }

            yield return new Move(destination, Match).Targeting(context.Target);
        }

        /// <summary>
        /// Maps a type to a pool. For example, Ship gives player.ShipPool, while both Garrison and
        /// NeutralForceToken give ip.GarrisonDiscard.
        /// </summary>
        private Entity DiscardDestinationForType(IronPlayer player, IronPlaymat ip, IronTypes type)
        {
            switch (type)
            {
                case IronTypes.SiegeEngine:
                    return player.SiegeEnginePool;
                case IronTypes.Knight:
                    return player.KnightPool;
                case IronTypes.Footman:
                    return player.FootmanPool;
                case IronTypes.Ship:
                    return player.ShipPool;
                case IronTypes.Order:
                    return player.OrderPool;
                case IronTypes.Power:
                    return ip.PowerTokenPool;
                case IronTypes.Garrison:
                    return ip.GarrisonDiscard;
                case IronTypes.NeutralForceToken:
                    return ip.GarrisonDiscard;
                default:
                    return null;
            }
        }
    }
}
