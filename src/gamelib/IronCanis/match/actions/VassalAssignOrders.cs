/*
 * Lets a vassal's commander assign the vassal's orders. It marks the commander as selecting for
 * the vassal and then runs repeated order selections until one pass makes no selection. Finally it
 * ends the selection and clears the mark.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using IronCanis.data.attributes;

using Networking;

namespace gamelib.IronCanis.match.actions
{
    
    public class VassalAssignOrders : Action
    {
        private readonly IronPlayer vassal;
        /// <summary>
        /// Starts true only when the vassal has order assignments. With none, the loop body never
        /// runs, and the commander simply starts and then finishes a selection.
        /// </summary>
        private bool notDone;
        private readonly int selectionCounter;

        public VassalAssignOrders(
            Match m,
            IronPlayer player,
            int selectionCounter)
            : base(m)
        {
            vassal = player;
            this.selectionCounter = selectionCounter;
            notDone = vassal.GetOrdersAssignments().Any();
        }

        public override IEnumerable<Action> execute()
        {
            var player = vassal.GetVassalCommander();

            yield return new ChangeAttribute<AccountID>(IronAttributes.SelectingForVassal, vassal.AccountID, Match).Targeting(player);
            yield return player.MakesSelection("IronCanis.match.actions.OpponentAssignOrders", Match);

            while(notDone)
            {
                var ordersChoices = vassal.GetVassalOrdersAssignments();
                //Assign if there are orders in the pool
                var prompt = ordersChoices.Keys.All(key => Match.Entities[key].Parent != vassal.OrderPool)
                    ? "IronCanis.match.actions.ConfirmOrders"
                    : "IronCanis.match.actions.AssignOrders";

                var assignOrders = new SelectTargetsFrom(ordersChoices, Match, false, prompt == "IronCanis.match.actions.AssignOrders")
                    .WithKind("VassalAssignOrders")
                    .WithPrompt(prompt)
                    .WithSelectionCounter(selectionCounter)
                    .WithContext(player);

                var moveOrders = new MoveOrders(Match);
                var newAction = moveOrders.Targeting(assignOrders);
                foreach (var abilityAction in newAction)
                {
                    yield return abilityAction;
                }


                // This is read after all of MoveOrders' actions have been yielded. A pass in which
                // it reports no selection ends the loop.
                notDone = moveOrders.SelectionMade;
            }

            yield return player.SelectionFinished(Match);
            // AccountID.Empty clears the marker that was set at the start.
            yield return new ChangeAttribute<AccountID>(IronAttributes.SelectingForVassal, AccountID.Empty, Match).Targeting(player);
        }
        
    }
}
