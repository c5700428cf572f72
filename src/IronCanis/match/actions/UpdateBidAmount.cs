using IronCanis.data.attributes;
using IronCanis.match.entities;
using System.Collections.Generic;
using Canis.actions;
using Canis;

namespace IronCanis.match.actions
{
	// get bid amount from selection responder -> to player

	//Used after every bid amounts is updated and sent from the selection response
	public class UpdateBidAmount : Action
    {
        private IronPlayer player;

        public UpdateBidAmount(Canis.Match m, IronPlayer player) : base(m)
        {
            this.player = player;
        }

        public override IEnumerable<Action> execute()
        {
            // The bid comes from the selection response held in the action context, so this action
            // must run with an int target.
            var bidAmount = this.context.GetTarget<int>();

            yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.BidAmount, bidAmount, Match), player);
        }
    }
}
