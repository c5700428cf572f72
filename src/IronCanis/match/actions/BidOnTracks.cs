/*
 * Runs the bidding phase on the playmat. It first sets the selection phase to Bidding. Then, for
 * each track listed in the match init data, it goes in fixed order: Iron Throne, Fiefdom, King's
 * Court. For each, it marks the track as current, emits an event, and collects one BidOnTrack per
 * player in turn order. It turns selections on, runs those bids together in a SimultaneousAction,
 * and then reorganizes that track. Tracks that are not listed are skipped, and the phase is reset
 * to None at the end.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.context.targetpickers;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using JsonFx.Json;

namespace IronCanis.match.actions
{
	public class BidOnTracks : Action
	{
		public BidOnTracks(Match m) : base(m)
		{
		}

		public override IEnumerable<Action> execute()
		{
			// Match is used here without a null check, so it must be an IronMatch.
			var im = Match as IronMatch;
            var imit = (IronMatchInitData) Match.matchInitData;

            // One list is reused for all three tracks. The Fiefdom and King's Court blocks clear
            // it before refilling, so finished enumerators from an earlier track are not handed to
            // the next SimultaneousAction.
            var actions = new List<IEnumerator<Action>>();
            
            //start new selection phase
            yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.Bidding, im), im.Playmat);
            
			//iron throne
			if(imit.TracksToBidOn.Contains(Tracks.IronThrone))
			{
				yield return ActionDecorators.Targeting(new ChangeAttribute<Tracks?>(IronAttributes.CurrentlyBiddingOnTrack, Tracks.IronThrone, im), im.Playmat);
				yield return ActionDecorators.Fire(new Canis.events.Event("BidOnIronThrone"), Match);

                foreach (var p in im.TurnOrderedPlayers)
                {
                    // Each player's bid is passed as an enumerator so the SimultaneousAction can
                    // advance all players' bids side by side.
                    actions.Add(new BidOnTrack(Tracks.IronThrone, Match, p).GetEnumerator());
                }

                //wait for selection phase to complete
                yield return new TurnOnSelections("IronCanis.match.actions.BidOnTracks.IronThrone",
                    Match);
                yield return new SimultaneousAction(actions, Match);
                
                // TrackReorganize is yielded only after the simultaneous bidding has been yielded.
                yield return new TrackReorganize(Match, Tracks.IronThrone);
            }
				
			//fiefdom
            if(imit.TracksToBidOn.Contains(Tracks.Fiefdom))
            {
                yield return ActionDecorators.Targeting(new ChangeAttribute<Tracks?>(IronAttributes.CurrentlyBiddingOnTrack, Tracks.Fiefdom, im), im.Playmat);
				yield return ActionDecorators.Fire(new Canis.events.Event("BidOnFiefdom"), Match);
				// Clearing here drops the Iron Throne enumerators, which may not have run when
				// Iron Throne was not bid on.
				actions.Clear();
                foreach (var p in im.TurnOrderedPlayers)
                {
                    actions.Add(new BidOnTrack(Tracks.Fiefdom, Match, p).GetEnumerator());
                }

                //wait for selection phase to complete
                yield return new TurnOnSelections("IronCanis.match.actions.BidOnTracks.Fiefdom",
                    Match);
                yield return new SimultaneousAction(actions, Match);
                
                yield return new TrackReorganize(Match, Tracks.Fiefdom);
            }			
			
			//kings court
			if(imit.TracksToBidOn.Contains(Tracks.KingsCourt))
			{
				yield return ActionDecorators.Targeting(new ChangeAttribute<Tracks?>(IronAttributes.CurrentlyBiddingOnTrack, Tracks.KingsCourt, im), im.Playmat);
				actions.Clear();
				// King's Court emits a tutorial campaign event instead of the named Event that the
				// other two tracks fire.
				yield return TutorialCampaignEventEmitter.BiddingOnTrack(im, Tracks.KingsCourt);
                foreach (var p in im.TurnOrderedPlayers)
                {
                    actions.Add(new BidOnTrack(Tracks.KingsCourt, Match, p).GetEnumerator());
                }

                //wait for selection phase to complete
                yield return new TurnOnSelections("IronCanis.match.actions.BidOnTracks.Kingscourt",
                    Match);
                yield return new SimultaneousAction(actions, Match);
                
                yield return new TrackReorganize(Match, Tracks.KingsCourt);
            }
            
            //over new selection phase
            yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.None, im), im.Playmat);

		}
		
	}
	
}
