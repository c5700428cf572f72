/*
 * The AI player decides how much power to bid on each influence or wildling track and how to order
 * players in tie-breaks, then writes each answer back to the match as a choice message. ChooseBid
 * sends 0 for vassals and otherwise asks GetBidAmount. GetBidAmount shrinks the bid by a per-track
 * weight, draws a random fraction, then adjusts it against opponents' power pools. BreakTies sorts
 * each tie group by stacked preferences: itself, its allies, score and controlled nodes. All
 * randomness comes from the shared match.Random, so the number of draws made here shifts later
 * random results in the match.
 */
namespace IronCanis.match.ai {

    using Canis;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.utils.ids;
    using dwd.core.match.messages.outgoing;
    using gamelib.IronCanis.entities;
	using IronCanis.archetypes;
	using cardArchs = IronCanis.archetypes.cardArchs;
	using IronCanis.data;
	using IronCanis.data.attributes;
	using IronCanis.match;
	using IronCanis.match.entities;
    using IronCanis.networking.messages;
	using Networking.selection.messages;
	using Networking.selection.messages.outgoing;
	using Networking.selection.targetresponse;
	using System.Collections.Generic;
	using System.Linq;

	public class AIBiddingChooser {

        private IronPlayer player;
        private IronMatch match;
		private IronPlaymat playmat;
        /// <summary>
        /// The casts to IronMatch and IronPlaymat throw if the match or its playmat is any other
        /// type.
        /// </summary>
        public AIBiddingChooser(IronPlayer ip, Match m) {
            this.player = ip;
			this.match = (IronMatch)m;
			playmat = (IronPlaymat)match.Playmat;
		}

		private void AILog(string str) {
			match.AILog(player, str);
		}

		/// <summary>
		/// A player flagged as a vassal always bids 0 and never reaches GetBidAmount.
		/// </summary>
		public void ChooseBid(IntChoiceRequired bidTrack, AIChoiceContext context) {
			if (player.GetAttributeValue<bool>(IronAttributes.IsVassal, false)) {
				context.match.Write(new GameCustomChoice(bidTrack.GameID, 0, bidTrack.Counter), null);
				return;
			}
			int amt = GetBidAmount(bidTrack);
            AILog("Choosing to bid this amount " + amt);
			context.match.Write(new GameCustomChoice(bidTrack.GameID, amt, bidTrack.Counter), null);
		}

		/// <summary>
		/// amt is a float copy used for the wildling ceiling fractions, and startI is an integer
		/// copy used for every other track. Both are divided by the same skew.
		/// </summary>
		public int GetBidAmount(IntChoiceRequired bidTrack) {
			float amt = bidTrack.amount;
			int startI = bidTrack.amount;
			int skew = 0;

			// The skew is 3 for the Iron Throne, 2 for Fiefdom and 1 for King's Court. The
			// wildling track starts at 0.
			switch (bidTrack.Kind) {
				case ("BidOnTrackIronThrone"):
					skew += 3;
					break;
				case ("BidOnTrackFiefdom"):
					skew += 2;
					break;
				case ("BidOnTrackKingsCourt"):
					skew++;
					break;
			}

			var cardID = playmat.GetAttributeValue<EntityID>(IronAttributes.WesterosCardPhaseThree, EntityID.Empty);
			// When the active Westeros card index is 2 and the phase-three card is Wildlings
			// Attack, every track gets one more skew, including the wildling track.
			if (playmat.GetAttributeValue(IronAttributes.ActiveWesterosCard, -1) == 2 &&
				cardID != EntityID.Empty &&
				match.Entities[cardID].GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) == (TypedID)cardArchs.WildlingsAttack.archID) {
				skew++;
			}
			// Next(0, 20) yields 0 to 19, so the division happens for 14 of 20 values, which is
			// 70%. For example, amount 7 with skew 3 gives amt 2.33 and startI 2, because integer
			// division truncates.
			if (skew > 0 && match.Random.Next(0, 20) > 5) {
				amt /= skew;
				startI /= skew;
			}
			int thisAmt = 0;
			// Iron Throne bids 25% of startI 40% of the time, 33% 25% of the time and 66% 10% of
			// the time. The remaining 25% leaves the bid at 0.
			switch (bidTrack.Kind) {
				case ("BidOnTrackIronThrone"): {
						int percentageAgg = match.Random.Next(0, 100);
						if (percentageAgg < 40) {
							thisAmt = RandomRound(startI, 0.25f);
						} else if (percentageAgg < 65) {
							thisAmt = RandomRound(startI, 0.33f);
						} else if (percentageAgg < 75) {
							thisAmt = RandomRound(startI, 0.66f);
						}
					}
					break;
				// Fiefdom bids 33%, 66% or 75% with chances of 40, 30 and 20 percent, and 0
				// otherwise. An Aggressive profile adds 2 but never goes above startI.
				case ("BidOnTrackFiefdom"): {
						int percentageAgg = match.Random.Next(0, 100);
						if (percentageAgg < 40) {
							thisAmt = RandomRound(startI, 0.33f);
						} else if (percentageAgg < 70) {
							thisAmt = RandomRound(startI, 0.66f);
						} else if (percentageAgg < 90) {
							thisAmt = RandomRound(startI, 0.75f);
						}
						if (player.aiProfile.Personality == IronCanis.networking.protobuf.IronAIPlayer.Types.Personality.Aggressive) {
							thisAmt = System.Math.Min(startI, thisAmt + 2);
						}
					}
					break;
				// King's Court bids startI minus 5, 4, 3, 2 or 1, clamped at 0, so the bid is
				// almost always below the full amount.
				case ("BidOnTrackKingsCourt"): {
						int percentage = match.Random.Next(0, 100);
						if (percentage < 10) {
							thisAmt = System.Math.Max(0, startI - 5);
						} else if (percentage < 30) {
							thisAmt = System.Math.Max(0, startI - 4);
						} else if (percentage < 50) {
							thisAmt = System.Math.Max(0, startI - 3);
						} else if (percentage < 80) {
							thisAmt = System.Math.Max(0, startI - 2);
						} else if (percentage < 100) {
							thisAmt = System.Math.Max(0, startI - 1);
						}
					}
					break;
				// Wildling bids round up: amt 7 gives 4 for a half, 3 for a third and 2 for a
				// quarter. The quarter applies only when the player's Iron Throne index is not 0.
				// Otherwise the bid stays 0.
				case ("BidOnTrackWildling"): {
						int percentage = match.Random.Next(0, 100);
						if (percentage < 20) {
							thisAmt = (int)System.Math.Ceiling(amt / 2);
						} else if (percentage < 50) {
							thisAmt = (int)System.Math.Ceiling(amt / 3);
						} else if (percentage < 80 && playmat.GetIronThroneIndex(player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None)) != 0) {
							thisAmt = (int)System.Math.Ceiling(amt / 4);
						}
					}
					break;
			}

			var otherPlayers = match.TurnOrderedPlayers.Where(a => a.AccountID != player.AccountID).ToList();

			int playerIronThroneIndex = playmat.GetIronThroneIndex(player.ourHouse);

			// The wildling capacity is looked up from the wildling index, capped at 6.
			if (bidTrack.Kind == ("BidOnTrackWildling")) {
				var wlDat = System.Math.Min(6, playmat.GetAttributeValue<int>(IronAttributes.WildlingIndex, 0));
				var wlCapacity = IronConstants.WildlingDefaultData[wlDat];

				int cumulativePlayerPowerPoolCount = match.TurnOrderedPlayers.Sum(a => a.PowerPool.Children.Count);
				// When all pools together fall short of the capacity, lowestPool counts this
				// player too. The bid matches lowestPool exactly if some opponent at that size has
				// a lower Iron Throne index. Otherwise the bid is capped at lowestPool + 1.
				if (cumulativePlayerPowerPoolCount < wlCapacity) {
					int lowestPool = match.TurnOrderedPlayers.Select(a => a.PowerPool.Children.Count).Min();
					if (otherPlayers.Where(a => a.PowerPool.Children.Count == lowestPool).ToList().Exists(p => playmat.GetIronThroneIndex(p.House()) < playerIronThroneIndex)) {
						thisAmt = lowestPool;
					} else {
						thisAmt = System.Math.Min(thisAmt, lowestPool + 1);
					}
				} else if (wlCapacity <= 2) {
					int percentage = match.Random.Next(0, 100);
					if (bidTrack.amount >= 8) {
						if (percentage < 20) {
							thisAmt = 1;
						} else if (percentage < 40) {
							thisAmt = 2;
						} else if (percentage < 60) {
							thisAmt = 3;
						} else {
							thisAmt = 0;
						}
					} else if (bidTrack.amount >= 3) {
						if (percentage < 20) {
							thisAmt = 1;
						} else if (percentage < 40) {
							thisAmt = 2;
						} else {
							thisAmt = 0;
						}
					} else if (bidTrack.amount >= 1) {
						if (percentage < 80) {
							thisAmt = 0;
						} else {
							thisAmt = 1;
						}
					}
				} else {
					thisAmt = System.Math.Min(wlCapacity, thisAmt);
				}

                // Holding Silence at the Wall overrides every earlier wildling decision with 0.
                var wildlingsCard = player.GetAttributeValue(IronAttributes.WildlingCard, EntityID.Empty);
                if (wildlingsCard != EntityID.Empty &&
                    match.Entities[wildlingsCard].GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) == (TypedID)cardArchs.SilenceattheWall.archID) {
                    thisAmt = 0;
                }

            } else if (!otherPlayers.Exists(player => player.PowerPool.Children.Count > startI)) {
				int max = otherPlayers.Select(a => a.PowerPool.Children.Count).Max();
				if (otherPlayers.Where(a => a.PowerPool.Children.Count == max).ToList().TrueForAll(player => player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) is var a && playmat.GetIronThroneIndex(a) < playerIronThroneIndex)) { thisAmt = max; } else { thisAmt = System.Math.Min(thisAmt, max + 1); }
			}

			return thisAmt;
		}

        /// <summary>
        /// Each tie group is sorted on its own and appended in group order to one flat list, sent
        /// as a single response. Sorting by a bool puts false first, so `entID != player.EntityID`
        /// puts this player first. The ally key is false only when the profile is trustworthy and
        /// allied, so those allies come next.
        /// </summary>
        public void BreakTies(ReorderTargetsRequired rtr, AIChoiceContext context) {
			List<EntityID> tieBreakSelectingOrder = new List<EntityID>();
			List<TargetResponse> respList = new List<TargetResponse>();

            if (rtr.Prompt.ID.Contains("BreakTiesIronThrone") || rtr.Prompt.ID.Contains("BreakTiesKingsCourt")) {
                for (int l = 0; l < rtr.targetList.Count; l++) {
					foreach (var res in rtr.targetList[l].OrderBy(entID => entID != player.EntityID)
						.ThenBy(entID => { var otherP = (PlayerEntity)match.Entities[entID]; return !player.aiProfile.IsTrustworthy() || !player.aiProfile.IsAlliedWith(otherP.AccountID); })
						.ThenBy(entID => match.Entities[entID].GetAttributeValue(IronAttributes.Score, 0))
						.ThenBy(entID => ((IronPlayer)match.Entities[entID]).GetControlledNodes().Count())) {
						tieBreakSelectingOrder.Add(res);
					}
                }
            } else if (rtr.Prompt.ID.Contains("BreakTiesFiefdom")) {
                for (int l = 0; l < rtr.targetList.Count; l++) {
					foreach (var res in rtr.targetList[l].OrderBy(entID => entID != player.EntityID)
						.ThenBy(entID => { var otherP = (PlayerEntity)match.Entities[entID]; return !player.aiProfile.IsTrustworthy() || !player.aiProfile.IsAlliedWith(otherP.AccountID); })
						.ThenBy(entID => ((IronPlayer)match.Entities[entID]).GetControlledNodes().Count())
						.ThenBy(entID => match.Entities[entID].GetAttributeValue(IronAttributes.Score, 0))
					) {
						tieBreakSelectingOrder.Add(res);
					}
                }
            } else if (rtr.Prompt.ID.Contains("BreakTiesHigh")) {
                for (int l = 0; l < rtr.targetList.Count; l++) {
					foreach (var res in rtr.targetList[l].OrderBy(entID => entID != player.EntityID)
						.ThenBy(entID => { var otherP = (PlayerEntity)match.Entities[entID]; return !player.aiProfile.IsTrustworthy() || !player.aiProfile.IsAlliedWith(otherP.AccountID); })
						.ThenBy(entID => match.Entities[entID].GetAttributeValue(IronAttributes.Score, 0))
					) {
						tieBreakSelectingOrder.Add(res);
					}
                }

            } else if (rtr.Prompt.ID.Contains("BreakTiesLow")) {
                for (int l = 0; l < rtr.targetList.Count; l++) {
					foreach (var res in rtr.targetList[l].OrderBy(entID => entID == player.EntityID)
						.ThenBy(entID => { var otherP = (PlayerEntity)match.Entities[entID]; return !player.aiProfile.IsTrustworthy() || !player.aiProfile.IsAlliedWith(otherP.AccountID); })
						.ThenByDescending(entID => match.Entities[entID].GetAttributeValue(IronAttributes.Score, 0))
					) {
						tieBreakSelectingOrder.Add(res);
					}
				}
			} else {
				for (int l = 0; l < rtr.targetList.Count; l++) {
					foreach (var res in rtr.targetList[l].OrderBy(entID => entID != player.EntityID)) {
						tieBreakSelectingOrder.Add(res);
					}
				}
			}
			respList.Add(new EntityListTargetResponse(tieBreakSelectingOrder));
			context.match.Write(new SelectionWithTargets(rtr, playmat.EntityID, respList), null);
        }

        /// <summary>
        /// A coin flip picks truncation or ceiling. For example, 6 × 0.33 = 1.98 becomes 1 or 2
        /// with equal chance.
        /// </summary>
        private int RandomRound(int amt, float percent) {
			int isHalf = match.Random.Next(0, 2);
			if (isHalf == 0) {
				return (int)(amt * percent);
			}
			return (int)System.Math.Ceiling(amt * percent);
		}
    }
}
