/*
 * Asks one player for an integer bid on one track and feeds the chosen number to UpdateBidAmount,
 * then marks the player's selection finished.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context.targetpickers;
using Canis.events;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using JsonFx.Json;

namespace IronCanis.match.actions
{
	public class BidOnTrack : Action
	{
		private Tracks track;
		private IronPlayer player;

		public BidOnTrack(Tracks track, Match m, IronPlayer player) : base(m)
		{
			this.track = track;
			this.player = player;
		}
		
		public override IEnumerable<Action> execute()
		{
			// The integer picker is built from the number of tokens in the player's power pool, so
			// a player with an empty pool passes 0.
			var totalTokens = player.PowerPool.Children.Count;
            
			// The kind and prompt key get the track's enum name appended, for example
			// "BidOnTrackFiefdom".
			var kind = "BidOnTrack" + track;
			var bidPicker = (TargetPicker<int>) new IntTarget(totalTokens, Match, false)
				.WithKind(kind)
				.WithPrompt("IronCanis.match.actions.BidOnTrack" + track)
				.WithContext(player);
			var updateBid = ActionDecorators.Targeting(new UpdateBidAmount(Match, player), bidPicker);

			foreach (Action action in updateBid)
			{
				yield return action;
            }
			
			//change to players next action when finished
			yield return SelectionUpdater.SelectionFinished(player, Match);
		}
	}
}
