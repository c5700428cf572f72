/*
 * Settles the ships left in an area's port. If a house rules the area, that house's player may
 * take ships over; otherwise every piece in the port is discarded. ChooseToTakeShips caps the
 * number of ships that can be taken by the ships in port, the ruler's pool and supply, then offers
 * an optional pick that is handed to ShipReplaceAtPort. If the pick does not succeed, the port is
 * emptied instead.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using gamelib.IronCanis.entities;
using IronCanis.data;
using Networking.selection.targetinformation;
using Canis.utils.localization;

namespace gamelib.IronCanis.match.actions
{
    public class StealOrDestroyAbandonedShips : Action
    {
        private readonly IronMapNode location;

        public StealOrDestroyAbandonedShips( Match m, IronMapNode location)
            : base(m)
        {
            this.location = location;
        }

        public override IEnumerable<Action> execute()
        {
            var match = (IronMatch)Match;

            var rulingHouse = location.GetRulingHouse();
            // None means that no house rules the area, so nobody can claim the ships.
            if (rulingHouse != FamilyHouses.None)
            {
                var playerToSteal = match.GetPlayerFromHouse(rulingHouse);
                foreach (var i in ChooseToTakeShips(location, playerToSteal))
                {
                    yield return i;
                }
            }
            else
            {
                //destroy all ships in the port
                List<Entity> pieces = location.Port.Children.ToList();

                foreach (var entity in pieces)
                {
                    yield return new DiscardPiece(Match)
                        .Targeting(entity);
                }
            }
        }

        /// <summary>
        /// If given area's port has an opponent's ship, then ask player if he/she wants to steal the ships
        /// </summary>
        /// <param name="imn">The area to check for stealables</param>
        /// <param name="playerToSteal"></param>
        private IEnumerable<Action> ChooseToTakeShips(IronMapNode imn, IronPlayer playerToSteal)
        {
            // Nothing happens, not even the tutorial event, unless the port holds a ship owned by
            // someone other than the ruler.
            var shipInPort = imn.Port.Children.Any(
                child => child.OwningPlayer != playerToSteal && child.IronType() == IronTypes.Ship);

            if (shipInPort)
            {
                // Every ship in the port is offered, including any the ruler already owns,
                // although the check above needs at least one that the ruler does not own.
                var portShips = imn.Port.Children.Where(
                    child => child.IronType() == IronTypes.Ship).ToList();

                var numOpposingPortShips = portShips.Count;
                var numSelfShips = playerToSteal.ShipPool.Children.Count;
                // The supply ceiling starts at 1 and rises to the largest size, 2 or 3, that
                // OneSupplyValidity accepts for the port, given the player's other armies.
                var maxCanSupport = 1;

                var otherArmies = playerToSteal.GetOtherArmySizes(imn.Port).ToList();
                // The loop does not stop at a failure, so if 2 fails but 3 passes, the ceiling
                // becomes 3.
                for (var i = 2; i < 4; i++)
                {
                    if (playerToSteal.OneSupplyValidity(imn.Port, otherArmies, i))
                        maxCanSupport = i;
                }

                // Example: 3 ships in the port, 5 in the ruler's pool and a ceiling of 2 give
                // min(min(3, 5), 2) = 2. An empty pool gives 0.
                var numShipsCanHave =
                    System.Math.Min(System.Math.Min(numOpposingPortShips, numSelfShips), maxCanSupport);

                // A result of zero means no ship can be taken, which sends the flow to the discard
                // branch below.
                if (numShipsCanHave >= 1)
                {
                    var tvs = (new TextVariables())
                        .WithObject("[area]", imn.GetAttributeValue(TCAttributes.Name, LocalizableText.Empty).ToString())
                        .WithObject("[count]", numShipsCanHave.ToString());
                    var msg = new LocalizableTextVariables("IronCanis.match.actions.MarchResolution.ShipReplace", tvs);

                    // NumberToSelect and MinimumToSelect are equal, so an accepted pick must name
                    // exactly numShipsCanHave ships. Forced is false, so the pick stays optional.
                    var take = new EntityListTargetInformation
                    {
                        ValidTargets = portShips.Select(a => a.EntityID).ToArray(),
                        TargetPrompt = msg,
                        NumberToSelect = numShipsCanHave,
                        MinimumToSelect = numShipsCanHave,
                        Forced = false
                    };

                    var picker = new SelectTargetsFrom(

                             new Dictionary<EntityID, TargetInformation[]>
                             {
                                  {playerToSteal.EntityID, new[] { take }}
                             },

                             Match, false, true, true)
                         .WithKind("OptionalMultiSelect")
                         .WithPrompt("")
                         .WithContext(playerToSteal);
                    // ShipReplaceAtPort is aimed at the picker, and it reads the picked entities
                    // as EntityIDTargetResponses.
                    var action = new ShipReplaceAtPort(imn, playerToSteal, Match)
                        .Targeting(picker);

                    yield return new SelectionAction(playerToSteal, action, "IronCanis.match.actions.MarchResolution.OpponentShipReplace", Match);
                    // Succeeded is read after the SelectionAction has been yielded, so this relies
                    // on the selection having been resolved by the time the iterator resumes.
                    if (!picker.Succeeded)
                    {
                        // Affected player said no to ship replacement
                        // destroy all ships in the port
                        List<Entity> pieces = imn.Port.Children.ToList();
                        foreach (var entity in pieces)
                        {
                            yield return new DiscardPiece(Match)
                                .Targeting(entity);
                        }
                    }
                }
                else
                {
                    // Affected player does not have any ships to replace with
                    // destroy all ships in the port
                    List<Entity> pieces = imn.Port.Children.ToList();
                    foreach (var entity in pieces)
                    {
                        yield return new DiscardPiece(Match)
                            .Targeting(entity);
                    }
                }

                // The event is emitted on both the take path and the discard path, once opposing
                // ships were present.
                yield return global::IronCanis.data.TutorialCampaignEventEmitter.ShipsStolenAtPort(((IronMatch)Match), playerToSteal);
            }
        }
    }
}
