/*
 * Picks which combat card an AI player commits to a fight and sends that pick back as the answer
 * to the selection request. Choose reads the shared combat state from the playmat. It works out
 * both sides' order-and-support strength, whether the contested area holds a castle, stronghold or
 * sea, and whether this player is attacking. Above Easy difficulty it asks the inherited helpers
 * which cards win or may win, then rolls bluffs that sometimes play a different card. At Easy or
 * lower it chooses by the strength gap alone, through one of two private pickers. Every roll and
 * every shuffle seed is drawn from match.Random.
 */
using System;
using Networking.selection.messages;
using Networking.selection.targetresponse;
using Canis;
using Canis.utils.ids;
using Canis.entities.ai;
using Networking.selection.targetinformation;
using Networking.selection.messages.outgoing;
using System.Linq;
using Utils;
using System.Collections.Generic;
using IronCanis.match.entities;
using IronCanis.data;
using IronCanis.archetypes;
using IronCanis.data.attributes;
using Canis.attributes;
using IronCanis.networking.protobuf;

namespace IronCanis.match.ai
{
	/// <summary>
	/// Uses the player, match and playmat fields and the card helpers it inherits from
	/// AIHelperFunctions; each instance is built for one player in one match.
	/// </summary>
	public class AICombatCardChooser : AIHelperFunctions
	{
		/// <summary>
		/// The match must be an IronMatch whose playmat is an IronPlaymat; otherwise these casts
		/// throw InvalidCastException before any choice is made.
		/// </summary>
		public AICombatCardChooser (IronPlayer ip, Match m)
		{
			player = ip;
			match = (IronMatch)m;
			playmat = (IronPlaymat)match.Playmat;
		}
			
		/// <summary>
		/// Passes this player along with each message to the match's AI log, so the decision trail
		/// below can be read per player.
		/// </summary>
		public void AILog(string str) { 
			match.AILog (player, str);
		}

		public void Choose(SelectionWithTargetsRequired combatCardChoice, AIChoiceContext context) {

			// Only the first target slot of the request is used, and its first target information
			// must be a list of card entities; the key is sent back with the answer at the end.
			var kvp = combatCardChoice.TargetMap.First ();
			EntityID key = kvp.Key;
			var elti = (EntityListTargetInformation)kvp.Value [0];
			EntityID[] arrayToSend = new EntityID[1];
			CombatInfo combatInfo = playmat.GetAttribute<CombatInfo> (IronAttributes.CombatInfo).Value;
			IronMapNode combatZoneNode = combatInfo.GetCombatZoneEntity (match);
			bool hasCastle = playmat.HasCastle (combatZoneNode);
			bool hasStronghold = playmat.HasStronghold (combatZoneNode);
			bool isCombatZoneDefensiveStructure = hasCastle || hasStronghold;
			bool isCombatZoneSea = combatZoneNode.GetAttributeValue<IronTypes> (IronAttributes.IronType, IronTypes.None) == IronTypes.Sea;
			// Role comes from comparing account IDs with the combat's attacker; any other player
			// is treated as the defending side.
			bool isAttacker = player.AccountID == combatInfo.Attacker;

			int ourStrength = 0;
			int opponentStrength = 0;

			// Strengths are always oriented as ours versus theirs, so a positive difference means
			// this player leads whichever side it is on.
			if (isAttacker) {
				ourStrength = combatInfo.GetAttackOrderAndSupportAmt (match);
				opponentStrength = combatInfo.GetDefendOrderAndSupportAmt (match);
			} else {
				ourStrength = combatInfo.GetDefendOrderAndSupportAmt (match);
				opponentStrength = combatInfo.GetAttackOrderAndSupportAmt (match);
			}
				
			//determine if we have any units we could save
			var unroutedUnits = playmat.FriendlyWarPieces (GetHouse (), combatInfo.GetCombatZoneEntity (match)).Any (unit => 
				unit.GetAttributeValue<IronTypes> (IronAttributes.IronType, IronTypes.None) != IronTypes.SiegeEngine &&
				!unit.GetAttributeValue<bool> (IronAttributes.Routed, false));

			AILog ("OurStrength is " + ourStrength);
			AILog ("OpponentStrength is " + opponentStrength);
			AILog ("Diff is " + (ourStrength - opponentStrength));
			AILog ("Do we have unrouted units to save " + unroutedUnits);

			// Example: ours 5 and theirs 7 give -2, which the Easy pickers map to their behind
			// bands.
			int difference = (ourStrength - opponentStrength);
			// Every branch below assigns this; it becomes the single entry of the reply.
			EntityID chosenCardToPlay = null;

			// Attackers above Easy search the hand for winning cards instead of using the
			// strength-gap tables.
			if (isAttacker && player.aiProfile.Difficulty > (int)IronAIPlayer.Types.Difficulty.Easy) {
				//attempt to determine if we have a card we can play to guarantee a win from our options
				//or just play our best card to win the attack
				List<EntityID> cardsThatCanWinForAttacker = GetBestAttackCardToWin (elti.ValidTargets.ToList(), 0 - 1);

				if (cardsThatCanWinForAttacker.Any ()) {
					
					// Roll from 0 to 99 that decides whether to play a winning card other than
					// these.
					var attackBluffPercentage = match.Random.Next (100);

					// Always false in a Feast for Crows match. Otherwise every clause tests the
					// same roll: a roll of 27 is true on Medium through the last clause (below 30)
					// but false at any other difficulty, where no threshold exceeds 25.
					bool playBestCardEvenIfAbleToWin = 
						(match.FeastForCrows ? false : 
							(((hasCastle && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 20 : attackBluffPercentage < 15) ||
							((hasStronghold && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 15 : attackBluffPercentage < 10) ||
							((isCombatZoneSea && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 25 : attackBluffPercentage < 20) ||
							((player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 30 : attackBluffPercentage < 25))); 
							

					// A false flag leads here to a winning card; a castle or stronghold in the
					// zone while our score is exactly 6 also forces this path whatever the roll.
					if (!playBestCardEvenIfAbleToWin || (isCombatZoneDefensiveStructure && player.GetAttributeValue<int> (IronAttributes.Score, 0) == 6)) {
						AILog ("Attempting to play our best card to guarantee a win");

						// Enemy pieces count only if they are neither siege engines nor routed,
						// the same test used for our own units.
						bool enemyHasUnroutedUnits = playmat.EnemyWarPieces (GetHouse (), combatInfo.GetCombatZoneEntity (match)).Any (unit => 
							unit.GetAttributeValue<IronTypes> (IronAttributes.IronType, IronTypes.None) != IronTypes.SiegeEngine &&
							!unit.GetAttributeValue<bool> (IronAttributes.Routed, false));

						if (enemyHasUnroutedUnits) {
							// attackingOrDefending is 0 on this attacker path and 1 on the
							// defender path below.
							IronPlayer defender = (IronPlayer)match.GetPlayerEntity(combatInfo.Defender);
							AICombatInformation attackerInfo = new AICombatInformation () {
								player = player,
								enemy = defender,
								combatInfo = combatInfo,
								attackingOrDefending = 0
							};

							// Ordering by a bool and descending puts cards with swords first; the
							// sort is stable, so the first sword card in the helper's order is
							// taken, or the first winner if none has swords.
							chosenCardToPlay = cardsThatCanWinForAttacker.OrderByDescending (card => {
								return ((IronArchetype)getCardArchetype (card)).getSwords (attackerInfo) > 0;
							}).First ();
						} else {
							// With no unrouted non-siege enemy pieces in the zone, the
							// lowest-strength winning card is played.
							chosenCardToPlay = cardsThatCanWinForAttacker.OrderBy (card => {
								return ((IronArchetype)getCardArchetype (card)).GetAttributeValue<int> (IronAttributes.Strength, 0);
							}).First ();
						}
					} else {
						AILog ("We were able to win with our best card but rolled a bluff so playing a card that could win for us");

						// The wider set of cards that can win is shuffled, so the pick among them
						// varies from one draw to the next.
						List<EntityID> allCardsThatCanWin = GetCardsThatCanWin(elti.ValidTargets.ToList<EntityID>());
						ListUtil.Shuffle<EntityID> (allCardsThatCanWin, 0, match.Random.Next ());
						// Except keeps the shuffled order and drops the cards found above, so the
						// bluff takes a different winner and falls back to any winner only when
						// every winner is also in that list.
						IEnumerable<EntityID> nonMatches = allCardsThatCanWin.Except(cardsThatCanWinForAttacker);

						if (nonMatches.Any ()) {
							chosenCardToPlay = nonMatches.First ();
						} else {
							chosenCardToPlay = allCardsThatCanWin.First ();
						}
					}
				} else {
					AILog ("Can't win this attack logic so roll for bluff");

					// Roll for an attacker with no winning card.
					int attackBluffPercentage = match.Random.Next (100);
					// Each clause's fallback still applies without the terrain, so any roll below
					// 20 is true. Medium with a stronghold also fires up to 24: a roll of 22 is
					// true there but false on Medium with no castle, stronghold or sea.
					bool onlyNonWinningCards = 
						((hasCastle && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 20 : attackBluffPercentage < 15) ||
						((hasStronghold && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 25 : attackBluffPercentage < 20) ||
						((isCombatZoneSea && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 20 : attackBluffPercentage < 15) ||
						((player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 15 : attackBluffPercentage < 10);
					var winningCards = GetCardsThatCanWin (elti.ValidTargets.ToList ());

					// A set flag with at least one winner plays a random winner; otherwise, or if
					// nothing can win, the lowest-strength valid card is played.
					if (onlyNonWinningCards && winningCards.Any ()) {
						ListUtil.Shuffle<EntityID> (winningCards, 0, match.Random.Next ());
						chosenCardToPlay = winningCards.First ();
					} else {
						//essentially what the AI would play normally
						chosenCardToPlay = elti.ValidTargets.OrderBy (card => {
							return ((IronArchetype)getCardArchetype (card)).GetAttributeValue<int> (IronAttributes.Strength, 0);
						}).First ();
					}
				}
			} else if (!isAttacker && player.aiProfile.Difficulty > (int)IronAIPlayer.Types.Difficulty.Easy) {

				// The defender's enemy is the combat's attacker.
				IronPlayer enemy = (IronPlayer)match.GetPlayerEntity(combatInfo.Attacker);
				AICombatInformation defenderInfo = new AICombatInformation () {
					player = player,
					enemy = enemy,
					combatInfo = combatInfo,
					attackingOrDefending = 1
				};

				// Fallback used whenever no bluff fires. When we have an unrouted non-siege unit
				// in the zone, it is the first card with fortifications; otherwise it is the
				// lowest-strength card.
				EntityID bestNormalCardSel; 

				if (unroutedUnits) {
					// Descending on the bool puts fortification cards first; if none has any, the
					// first valid target is used.
					bestNormalCardSel = elti.ValidTargets.OrderByDescending (id => {
						return ((IronArchetype)getCardArchetype (id)).getFortifications (defenderInfo) > 0;
					}).First ();
				} else {
					bestNormalCardSel = elti.ValidTargets.OrderBy (id => {
						return ((IronArchetype)getCardArchetype (id)).GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).First ();
				}

				// Two helper views of the hand, cards that win outright and cards that might win,
				// tried in that order below.
				List<EntityID> cardsThatCanWinForDefender = GetBestDefenseCardToWin(elti.ValidTargets.ToList<EntityID>());
				List<EntityID> cardsThatPossiblyWinForDefender = GetPossibleDefenseCardToWin (elti.ValidTargets.ToList<EntityID>());

				if (cardsThatCanWinForDefender.Any ()) { //we found a card we could win the attack with
					AILog ("We can guarantee a win against this attack!");
					var attackBluffPercentage = match.Random.Next (100);
					// Same thresholds as the attacker's flag, but with no Feast for Crows
					// exemption.
					bool playBestCardEvenIfAbleToWin = 
						((hasCastle && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 20 : attackBluffPercentage < 15) ||
						((hasStronghold && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 15 : attackBluffPercentage < 10) ||
						((isCombatZoneSea && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 25 : attackBluffPercentage < 20) ||
						((player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 30 : attackBluffPercentage < 25); 


					if (playBestCardEvenIfAbleToWin) {
						// This is the same list object, not a copy, so the shuffle also reorders
						// cardsThatPossiblyWinForDefender.
						List<EntityID> allCardsThatCanPossiblyWin = cardsThatPossiblyWinForDefender;
						ListUtil.Shuffle<EntityID> (allCardsThatCanPossiblyWin, 0, match.Random.Next ());
						var nonMatches = allCardsThatCanPossiblyWin.Except (cardsThatCanWinForDefender);

						// A set flag plays a random maybe-winner that is not a sure winner; if
						// every maybe-winner is also a sure winner, the first shuffled one is
						// used.
						if (nonMatches.Any ()) {
							chosenCardToPlay = nonMatches.First ();
						} else {
							chosenCardToPlay = allCardsThatCanPossiblyWin.First ();
						}
					} else {
						// Without the bluff, the lowest-strength sure winner is played.
						chosenCardToPlay = cardsThatCanWinForDefender.OrderBy (id => {
							return ((IronArchetype)getCardArchetype (id)).GetAttributeValue<int> (IronAttributes.Strength, 0);
						}).First ();
					}
				} else if (cardsThatPossiblyWinForDefender.Any()) {

					//We couldnt find a card that could guarantee a win
					AILog ("We can possibly win against this attack!");
					var attackBluffPercentage = match.Random.Next (100);
					// Same thresholds as the attacker's no-win roll: any roll below 20 fires, and
					// on Medium with a stronghold so does 20 to 24.
					bool playBestCardThatPossiblyWins = 
						((hasCastle && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 20 : attackBluffPercentage < 15) ||
						((hasStronghold && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 25 : attackBluffPercentage < 20) ||
						((isCombatZoneSea && player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 20 : attackBluffPercentage < 15) ||
						((player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium) ? attackBluffPercentage < 15 : attackBluffPercentage < 10);

					if (playBestCardThatPossiblyWins) {
						ListUtil.Shuffle<EntityID> (cardsThatPossiblyWinForDefender, 0, match.Random.Next ());
						chosenCardToPlay = cardsThatPossiblyWinForDefender.First ();
					} else {	
						// No bluff, so the fallback picked above is used.
						chosenCardToPlay = bestNormalCardSel;
					}
				} else {
					//there is no guarantee on winning this attack so we will use the best normal card to save units or use our lowest strength
					AILog ("We weren't able to win against the attack so trying to save units or use or lowest strength card.");				
					// Nothing can win, so the fallback card is played.
					chosenCardToPlay = bestNormalCardSel;
				}
			} else {
				// Players at Easy or lower, in either role, use the strength-gap tables; a castle
				// or stronghold in the zone selects the first table.
				if (isCombatZoneDefensiveStructure) {
					chosenCardToPlay = GetChosenCardForCastleOrStronghold (difference, elti, isAttacker);
				} else {
					chosenCardToPlay = GetChosenCardForNoCastleOrStronghold (difference, elti, isAttacker);
				}
			}

			AILog ("We are choosing this combat card " + match.Entities [chosenCardToPlay]);
			arrayToSend [0] = chosenCardToPlay;
			// The reply carries exactly one card as the single target response for the request's
			// key, and it is written through the context's match.
			TargetResponse[] response = { new EntityListTargetResponse(arrayToSend) };
			context.match.Write (new SelectionWithTargets (combatCardChoice, key, response));
		}
			

		/// <summary>
		/// Easy picker for zones with a castle or stronghold. Strength is read from match.Entities,
		/// and OrderBy is stable, so cards of equal strength keep ValidTargets order.
		/// </summary>
		private EntityID GetChosenCardForCastleOrStronghold (int difference, EntityListTargetInformation elti, bool isAttacking) {
			int randomPercentage;
			// Close fight, rolled 0 to 99: below 50 the strongest, 50 to 74 the second strongest,
			// 75 and up a random card.
			if (difference >= -1 && difference <= 1) {
				AILog ("Small difference between -1 and 1");
				randomPercentage = match.Random.Next (100);
				if (randomPercentage < 50) {
					return elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).First ();
				} else if (randomPercentage < 75) { //25
					EntityID[] clone = elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).ToArray ();
					// With a single card there is no index 1, so the strongest is returned.
					if (clone.Length >= 2) {
						return clone [1]; //second highest
					} else
						return clone [0]; //highest
				} else {
					EntityID[] clone = elti.ValidTargets.ToArray();
					ListUtil.Shuffle<EntityID> (clone, match.Random.Next (), null);
					return clone.First ();
				}
			} else if (difference >= -4 && difference <= -2) {
				AILog ("Way behind -4 to -2 logic");
				randomPercentage = match.Random.Next (100);
				if (randomPercentage < 50) {
					return elti.ValidTargets.OrderBy (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).First ();
				} else if (randomPercentage < 75) { //25
					return elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).First ();
				} else {
					EntityID[] clone = elti.ValidTargets.ToArray();
					ListUtil.Shuffle<EntityID> (clone, match.Random.Next (), null);
					return clone.First ();
				}
			} else if (difference >= 2 && difference <= 4) {
				AILog ("Way ahead between 2 to 4");
				randomPercentage = match.Random.Next (100);
				// Ahead by 2 to 4: three times in four, avoid both extremes where the hand allows
				// it.
				if (randomPercentage < 75) {
					EntityID[] clone = elti.ValidTargets.OrderByDescending(id => {
						return match.Entities[id].GetAttributeValue<int>(IronAttributes.Strength, 0);
					}).ToArray();
					// Example: five cards of strength 4, 3, 2, 1, 0 keep 3, 2, 1 after dropping
					// the first and last, and one is picked at random; with three or fewer cards
					// the weakest is returned.
					if (clone.Length > 3) {
						clone = clone.Take(clone.Length-1)
							.Skip(1)
							.ToArray();
						ListUtil.Shuffle<EntityID> (clone, match.Random.Next (), null);
						return clone.First ();
					} else if (clone.Length == 3) {
						return clone.Last (); //3,2,1 > 1
					}
					return clone.Last();

				} else {
					EntityID[] clone = elti.ValidTargets.ToArray();
					ListUtil.Shuffle<EntityID> (clone, match.Random.Next (), null);
					return clone.First ();
				}
			} else {
				// Only a difference of -5 or less, or 5 or more, reaches here, and it plays the
				// weakest card.
				AILog ("way out of reach either lower than -5 or greater than 5");
				return elti.ValidTargets.OrderBy (id => {
					return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
				}).First ();
			}
		}

		/// <summary>
		/// Easy picker for zones without a castle or stronghold. Its bands are checked in order, so
		/// -3 and anything from 4 upward fall through to the last branch.
		/// </summary>
		private EntityID GetChosenCardForNoCastleOrStronghold (int difference, EntityListTargetInformation elti, bool isAttacking) {
			int randomPercentage;
			if (difference >= -1 && difference <= 1) {
				AILog ("GetChosenCardForNoCastleOrStronghold: Small difference between -1 and 1");
				randomPercentage = match.Random.Next (100);

				// Close fight: below 50 the third strongest (the strongest if there are fewer than
				// three cards), 50 to 74 the second strongest, otherwise a random card.
				if (randomPercentage < 50) {
					EntityID[] clone = elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).ToArray ();
					if (clone.Length >= 3) { 
						return clone [2]; //third highest
					} else
						return clone [0]; //highest
				} else if (randomPercentage < 75) { //25
					EntityID[] clone = elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).ToArray ();
					if (clone.Length >= 2) {
						return clone [1]; //second highest
					} else
						return clone [0]; //highest
				} else { //25
					EntityID[] clone = elti.ValidTargets.ToArray();
					ListUtil.Shuffle<EntityID> (clone, match.Random.Next (), null);
					return clone.First ();
				}
			} else if (difference == -2) {
				AILog ("GetChosenCardForNoCastleOrStronghold: Way behind -4 to -2 logic");
				randomPercentage = match.Random.Next (100);
				if (randomPercentage < 75) {
					return elti.ValidTargets.OrderBy (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).First ();
				} else {
					EntityID[] clone = elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).ToArray();
					if (clone.Length >= 2) {
						return clone [1]; //second highest
					} else {
						return clone [0];
					}
				}
			} else if (difference < -3) {
				return elti.ValidTargets.OrderBy (id => {
					return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
				}).First ();
			} else if (difference >= 2 && difference <= 3) {
				AILog ("GetChosenCardForNoCastleOrStronghold: Way ahead between 2 to 4");
				randomPercentage = match.Random.Next (100);
				if (randomPercentage < 75) {
					return elti.ValidTargets.OrderBy (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).First ();
				} else {
					EntityID[] clone = elti.ValidTargets.OrderByDescending (id => {
						return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
					}).ToArray ();
					if (clone.Length >= 2) {
						return clone [1]; //second highest
					} else
						return clone [0]; //highest
				}
			} else { 
				// Reached for -3 and for 4 or more; both play the weakest card.
				AILog ("GetChosenCardForNoCastleOrStronghold: greater than 4");
				return elti.ValidTargets.OrderBy (id => {
					return match.Entities [id].GetAttributeValue<int> (IronAttributes.Strength, 0);
				}).First ();
			}
		}
	}
}
