/*
 * Moves one unit to a destination, with special handling only for ships. A ship goes straight to a
 * sea or port, and to a land region's port when that region has one; for any other destination it
 * gets no move. Other units always move straight to the destination.
 */
using Canis.actions;
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using System.Collections.Generic;

namespace IronCanis.match.actions
{
    public class MoveToDest : global::Canis.actions.Action
    {
        private global::Canis.entities.Entity unitToMove;
        private global::Canis.entities.Entity destination;
        public MoveToDest(global::Canis.entities.Entity unit, global::Canis.entities.Entity dest, global::Canis.Match m) : base(m)
        {
            unitToMove = unit;
            destination = dest;
        }

        public override IEnumerable<global::Canis.actions.Action> execute()
        {
            if(unitToMove.IronType() == IronTypes.Ship)
            {
                // Destination types with no case here yield no move for a ship.
                switch (destination.IronType())
                {
                    // Move the Ship to the Sea
                    case IronTypes.Sea:
                    case IronTypes.Port:
                    {
                        yield return new Move(destination, Match)
                            .Targeting(unitToMove);
                        break;
                    }
                    // Move the Ship to that Land Area's port
                    case IronTypes.Land:
                    {
                            // The cast requires any Land-typed destination to be an IronMapNode.
                            IronMapNode landArea = (IronMapNode)destination;
                            // HasPort defaults to false when the attribute is absent, so such land
                            // counts as having no port and the ship stays where it is.
                            if(landArea.GetAttributeValue<bool>(IronAttributes.HasPort, false))
                            {
                                yield return new Move(landArea.Port, Match)
                                        .Targeting(unitToMove);
                            }
                        break;
                    }
                }
            }
            else
            {
                // Non-ship units skip every type check, so one targeting a sea is still moved
                // there.
                yield return new Move(destination, Match)
                    .Targeting(unitToMove);
            }
        }
    }
}
