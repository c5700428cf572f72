/*
 * Resolves a won wildling attack by choosing the player who gets the reward and running the reward
 * ability for that player. The winner comes from the constructor or, if none was given, from the
 * first EntityListTargetResponse in this action's context. In that second case, the
 * GetIronThronePlayer holder's selection is finished, a tiebreak text is built when the holder
 * picked someone else, and tie-breaking log actions are emitted. With a winner, the reveal effect
 * is sent and the win is logged. The playmat's SelectionPhase is then set to WildlingResolution
 * around the ability run and reset to None afterwards. Without a winner, nothing is yielded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.messages.effect;
using Canis.utils.ids;
using Canis.attributes;
using Canis.utils.localization;
using Networking;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using IronCanis.abilities;
using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using IronCanis.achievements;
using MatchActions = Canis.actions;
using IronCanis.networking.messages;
using Action = Canis.actions.Action;


namespace IronCanis.match.actions
{
	// The Defender of the Wall
	public class NightsWatchWon : Action
	{
		IronAbilityDefinition ability;
		IronPlayer knownWinner;
		WildlingInfo wildlingInfo;

		public NightsWatchWon(IronAbilityDefinition ab, IronPlayer winner, WildlingInfo wi, Match m) : base(m)
		{
            ability = ab;
			knownWinner = winner;
			wildlingInfo = wi;
		}

		public override IEnumerable<Action> execute()
		{
			IronMatch im = (IronMatch)Match;
			IronPlayer targetPlayer = null;
			LocalizableText tiebreakText = null;

			//choose target player to get defender of the wall reward
			if (knownWinner != null)
			{
				targetPlayer = knownWinner;
			}
			else
			{
				// The response is read only when no winner was passed in. A null entityID leaves
				// targetPlayer null.
				EntityIDTargetResponses r = context.GetTarget<EntityIDTargetResponses>();
				if (r.entityID != null)
				{
					// Assumes the first target response is an entity list; a different type makes
					// this cast throw.
					EntityListTargetResponse eltr = (EntityListTargetResponse)r.targetResponses.First();

					// An empty list or an ID not in Match.Entities leaves targetPlayer null, which
					// skips the whole reward block below.
					if (eltr.EntityList.Any() && Match.Entities.TryGetValue(eltr.EntityList.First(), out var winner))
					{
						targetPlayer = (IronPlayer)winner;

						IronPlayer ironPlayer = im.GetIronThronePlayer();
						yield return SelectionUpdater.SelectionFinished(ironPlayer, Match);
						
						// The tiebreak text names both houses only when the chooser did not pick
						// themselves, so a self-pick sends a null text.
						if (ironPlayer != targetPlayer)
						{
							TextVariables tv = new TextVariables()
								.WithObject("[tieBreaker]", ironPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None).ToString())
								.WithObject("[winningHouse]", targetPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None).ToString());
							tiebreakText = new LocalizableTextVariables("IronCanis.match.actions.NightsWatchWon", tv);
						}
						
						// All candidate IDs are passed along with the chosen house so the
						// tie-breaking log covers the full tie.
						foreach (var a in im.gameLogManager.GeneralTieBreaking(eltr.EntityList.ToList(), Tracks.Wildling,
							         targetPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None)))
						{
							yield return a;
						}
					}
				}
			}
			
			//NightsWatch won, show the reveal of it.
			if (targetPlayer != null)
			{
				// The effect is sent before logging and phase changes, so clients see who won
				// before the reward runs.
				yield return new EffectPlayed
				{
					EffectMessage = new WildlingTiebreakEffect
					{
                        nightsWatchWon = true,
						chosenPlayer = targetPlayer.AccountID,
						tieBreakingText = tiebreakText
					}
				}.Send(Match, true);

				// Log the won wildling attack
				foreach (var a in im.gameLogManager.WildlingAttackWin(targetPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None), wildlingInfo.wildlingCard))
					yield return a;

				// Update the phase attribute
				yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.WildlingResolution, im)
					.Targeting(im.Playmat);

				yield return TutorialCampaignEventEmitter.NightsWatchWon(im);
				yield return TutorialCampaignEventEmitter.EmitHighestBidder(targetPlayer, im);

				targetPlayer.achievements.incrementCount(IronAchievements.DEFENDER_OF_THE_WALL, 1);

				// The ability runs with the winner as its context, so its effects apply to that
				// player.
				Context c = new Context(targetPlayer);

				//Run the effect for Patrol Day
				foreach (Action a in ability.Run(Match, c))
				{
					yield return a;
				}

				//Back to phase 0
				yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.None, im)
					.Targeting(im.Playmat);
			}
		}
	}
}
