/*
 * Runs a wildling attack unless the match skips them. It fires a tutorial event and switches the
 * playmat to wildling bidding. Every non-vassal player not on the filtered list then bids on the
 * wildling track at the same time, after which the attack is resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronMatch = IronCanis.match.IronMatch;
using PopupMovie = Canis.actions.PopupMovie;
using IronPlayer = IronCanis.match.entities.IronPlayer;
using Action = Canis.actions.Action;


namespace IronCanis.match.actions
{
	public class WildlingAttack : Action
	{
		public WildlingAttack(Canis.Match m) : base(m)
		{ }

		public override IEnumerable<Action> execute()
		{
			IronMatch im = (IronMatch)Match;
			if (im.SkipWildlingAttacks)
				yield break;
			yield return TutorialCampaignEventEmitter.WildlingsAttack(im);

			List<IEnumerator<Action>> actions = new List<IEnumerator<Action>>();
			// The filter defaults to an empty list, so when it is unset every non-vassal player
			// bids.
			var filteredFromWildlingBidding = im.Playmat.GetAttributeValue<List<AccountID>>(
				IronAttributes.FilteredFromWildlingBidding, new List<AccountID>());
			var validPlayers = im.GetNonVassalPlayers().Where((a) => !filteredFromWildlingBidding.Contains(a.AccountID)).ToList();

			yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.WildlingBidding, im)
				.Targeting(im.Playmat);
			yield return AddTimeForAnimations.FromSeconds(2, Match);

			// Each bid becomes an enumerator so SimultaneousAction can step all bids together.
			// Selections are turned on for the same players before the bids start.
			foreach (IronPlayer player in validPlayers)
			{
				var bidAction = new BidOnTrack(Tracks.Wildling, Match, player);
				actions.Add(bidAction.GetEnumerator());
			}
			yield return new TurnOnSelections("IronCanis.match.actions.WildlingAttack.ChoosingBidAmount", Match, validPlayers);
			yield return new SimultaneousAction(actions, Match);

			yield return new WildlingResolution(Match);
		}
	}
}
