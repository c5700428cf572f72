/*
 * Removes one non-Lannister piece of the chosen type from the targeted map node, discarding it on
 * behalf of the Lannister player. It then discards a non-Lannister order token there if
 * EnemyWarPieceExists reports none for Lannister in that node. Nothing happens when the node holds
 * no matching piece, and only the first matching piece is removed even when several qualify.
 */
using System.Collections.Generic;
using System.Linq;
using IronCanis.data;
using IronCanis.data.attributes;
using lib.IronCanis.match.actions;
using IronCanis.match.entities;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.actions;
using IronCanis.abilities;
using Canis.messages.effect;
using Canis.json.events;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions.HouseActions
{
    public class SerIlynPayneAction : Action
    {
        /// <summary>
        /// Compared with each child's IronType; a child without IronType reads as None and matches
        /// only when chosenType is None.
        /// </summary>
        public IronTypes chosenType;
        public SerIlynPayneAction(Match match, IronTypes ironType) : base(match)
        {
            chosenType = ironType;
        }

        public override IEnumerable<Action> execute() {

            IronPlaymat ip = (IronPlaymat) Match.Playmat;
            Entity chosenNode = context.Target;

            // A child without a House attribute reads as None, which passes the non-Lannister
            // test.
            Entity disbandable = chosenNode.Children.FirstOrDefault(child =>
                                {
                                    bool ironTypeCheck = (child as ObjectAttributes)
                                                                                .GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == chosenType;
                                    bool familyCheck = (child as ObjectAttributes)
                                                                            .GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) != FamilyHouses.Lannister;
                                    return ironTypeCheck && familyCheck;
                                });

            if (disbandable != null) {

                IronPlayer LannisterPlayer = ((IronMatch) Match).GetPlayerFromHouse(FamilyHouses.Lannister);
                yield return new CombatDiscardPiece(LannisterPlayer, Match, false).Targeting(disbandable);

                Entity order = chosenNode.Children.FirstOrDefault(child => 
                                                                            {
                                                                                bool ironTypeCheck = (child as ObjectAttributes)
                                                                                                                            .GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Order;
                                                                                bool familyCheck = (child as ObjectAttributes)
                                                                                                                        .GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) != FamilyHouses.Lannister;
                                                                                return ironTypeCheck && familyCheck;
                                                                            });

                // EnemyWarPieceExists is checked after the discard has been yielded, so the
                // removed piece stops counting only if that discard has already run; the order is
                // discarded only when this check passes and a non-Lannister order exists.
                if (!ip.EnemyWarPieceExists(FamilyHouses.Lannister, chosenNode) && order != null)
                {
                    yield return new DiscardPiece(Match).Targeting(order);
                }

            }
            
        }

    }
}
