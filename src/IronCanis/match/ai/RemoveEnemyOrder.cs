/*
 * Weights an enemy order by its first order type and by whether this house has units or March
 * orders in the surrounding areas. GetWeight makes these neighborhood checks through the two
 * private adjacency tests, which compare against the house returned by the inherited GetHouse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis.entities;
using Canis.entities.ai;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.ai
{
    public class RemoveEnemyOrder : AIHelperFunctions
    {
        public RemoveEnemyOrder()
        {

        }
        /// <summary>
        /// Checks in priority order: Defense gives 5, Support next to our units gives 4, and March
        /// next to our March orders gives 3. Any other order scores 2 if it has a star and 1 if
        /// not, so a starred Support order away from our units scores 2. First throws on an order
        /// whose order type list is empty.
        /// </summary>
        public int GetWeight(Entity order)
        {
            OrderTypes firstOrder = order.GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>()).First();
            switch (firstOrder)
            {
                case OrderTypes.Defense:
                {
                    return 5;
                }
                case OrderTypes.Support:
                {
                    if (nextToUnitsWeControl(order))
                    {
                        return 4;
                    }

                    break;
                } 
                case OrderTypes.March:
                {
                    if (nextToMarchOrdersWeControl(order))
                    {
                        return 3;
                    }
                    break;
                }
            }
            if (order.GetAttributeValue<bool>(IronAttributes.HasStar, false))
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// For an order placed in a port, the port's parent area is used instead, so adjacency is
        /// measured from the area that holds the port.
        /// </summary>
        private bool nextToUnitsWeControl(Entity order)
        {
            Entity area = order.Parent;
            if (area.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Port)
            {
                area = order.Parent.Parent;
            }
            return getAllMoveNeighbors(area).Any(node => node.Children.Any(child => child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == GetHouse()));
        }

        /// <summary>
        /// Uses the same port handling as nextToUnitsWeControl, but a neighbor counts only if one
        /// of its children is both ours and carries a March order.
        /// </summary>
        private bool nextToMarchOrdersWeControl(Entity order)
        {
            Entity area = order.Parent;
            if (area.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Port)
            {
                area = order.Parent.Parent;
            }
            return getAllMoveNeighbors(area).Any(node => node.Children.Any(child =>
            {
                bool ourHouse = child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == GetHouse();
                bool hasMarch = child.GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.March);
                return ourHouse & hasMarch;
            }));
        }
    }
}
