/*
 * Runs one whole combat as a single lazily yielded sequence of actions. It announces the combat,
 * gathers support orders, deals vassal cards, lets both sides pick house cards at once, and
 * resolves card abilities in fixed phases. It then handles the Valyrian steel sword and tides of
 * battle draws, compares scores, applies casualties, retreats and moves, and finally discards
 * cards and clears the stored CombatInfo. The playmat's CombatInfo attribute is the shared state:
 * it is re-read at several points because yielded actions may replace it, and every write goes
 * back through ChangeAttribute. The helper iterators build action runs that execute splices in at
 * fixed points, so the order of yields is the order of play.
 */
namespace IronCanis.match.actions
{
	using Canis;
	using Canis.actions;
	using Canis.attributes;
	using Canis.context.targetpickers;
	using Canis.entities;
	using Canis.events;
	using Canis.messages.effect;
	using Canis.utils.ids;
	using Canis.utils.localization;
	using gamelib.IronCanis.entities;
	using gamelib.IronCanis.match.actions;
	using IronCanis.data;
	using IronCanis.data.attributes;
	using IronCanis.match.entities;
	using lib.IronCanis.match.actions;
	using System.Collections.Generic;
	using System.Linq;
	using Utils;
	// Requires/guarantees that the combat actually happens, does entire thing from
	// targeting to cleanup, the START of the combat resolution
	public class CombatResolution : Action
	{
		/// <summary>
		/// The march that started this combat. Only its orderToken is used: to switch the order and
		/// its area inactive before a retreat, and as the place a losing attacker falls back to.
		/// </summary>
		private MarchInfo marchInfo;
		/// <summary>
		/// Copy of the playmat's CombatInfo taken when execute starts. Later steps mostly use
		/// freshly read copies, but this one still supplies the combat zone and attacking units for
		/// the win-side achievements and the log messages.
		/// </summary>
		private CombatInfo combatInfo;
		/// <summary>
		/// The match's playmat cast once to IronPlaymat, so the Iron Throne and fiefdom indexes,
		/// decks and tokens can be read without casting each time.
		/// </summary>
		private IronPlaymat ip;
		/// <summary>
		/// The same match typed as IronMatch, for the IsTidesOfBattle and IsTutorial flags, the
		/// sword holder and the game log.
		/// </summary>
		private IronMatch im;
        /// <summary>
        /// Both casts throw InvalidCastException unless the match and its playmat are the Iron
        /// types, so this action can only be built for such a match.
        /// </summary>
        public CombatResolution(MarchInfo marchInfo, Match m) : base(m)
        {
			this.marchInfo = marchInfo;
			ip = (IronPlaymat) m.Playmat;
			im = (IronMatch) m;
        }

        public override IEnumerable<Action> execute()
		{
			// Read here rather than in the constructor, so it reflects the state when the action
			// runs, not when it was queued.
			combatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			
			yield return ActionDecorators.Fire(new Event("PreCombat"), Match);
			
			IronPlayer attacker = combatInfo.AttackerPlayer(Match);
			IronPlayer defender = combatInfo.DefenderPlayer(Match);

			// Fires when at least one side is human; a combat between two AI players skips this
			// event.
			if (!attacker.IsAI || !defender.IsAI)
			{
				yield return ActionDecorators.Fire(new Event("HumanPreCombat"), Match);
			}

			yield return AddTimeForAnimations.FromMillis(1500, Match);
			yield return ActionDecorators.Send(new EffectPlayed()
			{
				EffectMessage = new networking.messages.effect.CombatStartedEffect()
			}, Match);

			// Support choices are gathered before any house card is picked, so both sides choose
			// their cards already knowing who supports whom.
			foreach (Action action in AddSupportChoices(combatInfo))
			{
				yield return action;
			}
			
			yield return ActionDecorators.Fire(new Event("PreCombatCardSelection"), Match);

			bool attackerIsVassal = attacker.IsVassal();
			bool defenderIsVassal = defender.IsVassal();
			
			if (attackerIsVassal)
			{
				// A vassal side has no hand of its own, so it draws three cards from the shared
				// vassal deck. First() is read anew on each pass, so every draw targets whatever
				// card is on top at that moment.
				for (int i = 0; i < 3; i++)
				{
					yield return ActionDecorators.Targeting(new Move(attacker.Hand, Match), ip.VassalDeck.Children.First());
				}
			}
			
			if (defenderIsVassal)
			{
				for (int i = 0; i < 3; i++)
				{
					yield return ActionDecorators.Targeting(new Move(defender.Hand, Match), ip.VassalDeck.Children.First());
				}
			}

			yield return new SetCombatPhase(CombatPhases.ChoosingHouseCards, Match);

			// Both choosers are built here but not run until SimultaneousAction below. They are
			// passed as enumerators so the two picks can progress side by side and neither player
			// waits for the other.
			ChooseHouseCard attackerAction = new ChooseHouseCard(attacker, null, CombatCardVariety.Attacking, Match);
			ChooseHouseCard defenderAction = new ChooseHouseCard(defender, null, CombatCardVariety.Defending, Match);
			
			// Each entry is keyed by one side's commanding account, and [player] is filled with
			// that same commander's name. Because these are Dictionary.Add calls, a second entry
			// with the same account would throw ArgumentException.
			var opponentSelectionMessages = new Dictionary<AccountID, LocalizableTextVariables>();
			TextVariables attackerVars = new TextVariables().WithObject("[player]", attacker.GetVassalCommander().GetAttribute<LocalizableText>(TCAttributes.Name).Value);
			TextVariables defenderVars = new TextVariables().WithObject("[player]", defender.GetVassalCommander().GetAttribute<LocalizableText>(TCAttributes.Name).Value);
			opponentSelectionMessages.Add(attacker.GetVassalCommander().AccountID, new LocalizableTextVariables("IronCanis.match.actions.CombatResolution.OpponentCardChoice", attackerVars));
			opponentSelectionMessages.Add(defender.GetVassalCommander().AccountID, new LocalizableTextVariables("IronCanis.match.actions.CombatResolution.OpponentCardChoice", defenderVars));

			// Selection mode is switched on for the two commanding players, not the vassals, since
			// a commander makes the choice for its vassal.
			yield return new TurnOnSelections("", Match, new IronPlayer[] {attacker.GetVassalCommander(), defender.GetVassalCommander()}, opponentSelectionMessages);
			
			yield return new SimultaneousAction(new List<IEnumerator<Action>> { attackerAction.GetEnumerator(), defenderAction.GetEnumerator() }, Match);
		
			// Re-read so the pre-flip abilities see the house cards stored by the simultaneous
			// choice step, not the copy taken before it.
			CombatInfo selectedCardsResolution = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			foreach (Action action in ChosenCardsResolution(selectedCardsResolution, data.attributes.HouseCardAbilities.PreFlipAction))
			{
				yield return action;
			}
			
			yield return AddTimeForAnimations.FromSeconds(1, Match);

			yield return ActionDecorators.Send(new EffectPlayed()
			{
				EffectMessage = new networking.messages.effect.CombatPostCardsEffect()
			}, Match);

			yield return new SetCombatPhase(CombatPhases.HouseCardAbilitiesRunning, Match);

			// Iron Throne positions decide who acts first, with the lower index first. Example:
			// attacker index 1 and defender 3 means the attacker's CancelIgnore ability runs
			// before the defender's. A tie goes to the else branch, where the defender runs first.
			int attackerFow = ip.GetIronThroneIndex(attacker.ourHouse);
			int defenderFow = ip.GetIronThroneIndex(defender.ourHouse);

			CombatInfo finalCombatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			
			if (attackerFow < defenderFow)
			{
				// Only the side that acts first passes skipIgnoreCheck as true, so its own ability
				// is taken without looking at the opposing card's IgnoreText flag.
				foreach (Action action in AttackerCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.CancelIgnore, true))
				{
					yield return action;
				}
				foreach (Action action in DefenderCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.CancelIgnore))
				{
					yield return action;
				}
			}
			else
			{
				foreach (Action action in DefenderCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.CancelIgnore, true))
				{
					yield return action;
				}
				foreach (Action action in AttackerCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.CancelIgnore))
				{
					yield return action;
				}
			}
			
			// Abilities that fire as soon as cards are known run before the PostCardsChosen ones.
			// Within each phase, ChosenCardsResolution again orders the two sides by Iron Throne
			// index.
			foreach (Action action in ChosenCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.ImmediateChosenAction))
			{
				yield return action;
			}
			
			foreach (Action action in ChosenCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.PostCardsChosen))
			{
				yield return action;
			}

			// Card abilities may have changed what each support order is worth. Each support entry
			// is therefore rebuilt with the amount GetSupportAmount now gives for its location,
			// keeping the original location and player.
			finalCombatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			var newAttackingSupport = new List<data.SupportInfo>();
			foreach (data.SupportInfo supportInfo in finalCombatInfo.AttackingSupport)
			{
				int increase = finalCombatInfo.GetSupportAmount(supportInfo.location, Match, 0);
				data.SupportInfo newInfo = new data.SupportInfo(supportInfo.location, increase, supportInfo.player);
				newAttackingSupport = newAttackingSupport.Append(newInfo).ToList();
			}
			
			var newDefendingSupport = new List<data.SupportInfo>();
			foreach (data.SupportInfo supportInfo in finalCombatInfo.DefendingSupport)
			{
				int increase = finalCombatInfo.GetSupportAmount(supportInfo.location, Match, 0);
				data.SupportInfo newInfo = new data.SupportInfo(supportInfo.location, increase, supportInfo.player);
				newDefendingSupport = newDefendingSupport.Append(newInfo).ToList();
			}

			finalCombatInfo.AttackingSupport = newAttackingSupport;
			finalCombatInfo.DefendingSupport = newDefendingSupport;
			
			// The rebuilt support lists only count once written back to the playmat attribute.
			yield return ActionDecorators.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, finalCombatInfo, Match), Match.Playmat);
			yield return AddTimeForAnimations.FromSeconds(1, Match);

			yield return ActionDecorators.Send(new EffectPlayed()
			{
				EffectMessage = new networking.messages.effect.CombatPostCardsEffect()
			}, Match);

			FamilyHouses attackerHouse = attacker.House();
			FamilyHouses defenderHouse = defender.House();

			// The sword counts for this combat only if its holder is one of the two sides or the
			// commander of a vassal side. The attacker's side is checked first, and valyrianPlayer
			// stays null when neither side qualifies.
			IronPlayer valyrianSwordOwner = im.GetValyrianSwordPlayer();
			IronPlayer valyrianPlayer = null;
			
			if (valyrianSwordOwner == attacker)
			{
				valyrianPlayer = attacker;
			}
			else if (attackerIsVassal && valyrianSwordOwner == attacker.GetVassalCommander())
			{
				valyrianPlayer = attacker.GetVassalCommander();
			}
			else if (valyrianSwordOwner == defender)
			{
				valyrianPlayer = defender;
			}
			else if (defenderIsVassal && valyrianSwordOwner == defender.GetVassalCommander())
			{
				valyrianPlayer = defender.GetVassalCommander();
			}

			// With tides of battle on, each side draws a card here, before scores are compared,
			// and the sword holder may get a redraw.
			if (im.IsTidesOfBattle)
			{
				foreach (Action a in ValyrianTidesOfBattleChoice(valyrianPlayer, attacker, defender))
				{
					yield return a;
				}
			}

			// Margin by which the sword holder's side is behind, computed from the holder's point
			// of view. Example: the defender's commander holds the sword, attacker 6 and defender
			// 5 gives 1.
			int checkSwordNarration = 0;

			if (valyrianSwordOwner == attacker.GetVassalCommander())
			{
				checkSwordNarration = finalCombatInfo.DefenderScore(Match) - finalCombatInfo.AttackerScore(Match);
			}
			else if (valyrianSwordOwner == defender.GetVassalCommander())
			{
				checkSwordNarration = finalCombatInfo.AttackerScore(Match) - finalCombatInfo.DefenderScore(Match);
			}

			if ((valyrianPlayer != null) && !ip.SwordToken.Routed())
			{
				// Outside the tutorial the sword is always offered when it is unused (not routed).
				// In the tutorial it is offered only when the holder's side is behind by exactly
				// one, the case where using it changes the outcome.
				if ((checkSwordNarration == 1) || !im.IsTutorial)
				{
					Action action = ActionDecorators.Targeting(new CustomChoiceActions(Match, new Action[] {new UseValyrianSteelSword(Match), new NoopAction(Match)}),
						new SelectedCustomChoice(Match, new LocalizableText[] {new LocalizableText("useSword"), new LocalizableText("passSword")})
							.WithSource(valyrianPlayer.EntityID).WithPrompt("IronCanis.match.actions.CombatResolution.UseSword")
							.WithKind("CustomChoicePick")).WithContext(valyrianPlayer);
					
					yield return new SetCombatPhase(CombatPhases.ValyrianSteelChoice, Match);
					yield return new SelectionAction(valyrianPlayer, action, "IronCanis.match.actions.CombatResolution.OpponentUseSword", Match);
				}
			}

			yield return AddTimeForAnimations.FromSeconds(1, Match);

			yield return ActionDecorators.Send(new EffectPlayed()
			{
				EffectMessage = new networking.messages.effect.CombatPostValyrianSteelEffect()
			}, Match);

			// Scores are read only now, after supports, card abilities, tides cards and any sword
			// use have been applied.
			int attackerScore = finalCombatInfo.AttackerScore(Match);
			int defenderScore = finalCombatInfo.DefenderScore(Match);
			int attackerFiefdom = ip.GetFiefdomIndex(attackerHouse);
			int defenderFiefdom = ip.GetFiefdomIndex(defenderHouse);

			yield return ActionDecorators.Fire(new Event("CombatResolving"), Match);

			// The attacker wins on a higher score, or on a tie when its fiefdom index is lower.
			// Example: 5 against 5 with attacker fiefdom 0 and defender 2 is an attacker win; with
			// the indexes reversed, the defender wins.
			if ((attackerScore > defenderScore) || ((attackerScore == defenderScore) && (attackerFiefdom < defenderFiefdom)))
			{
				yield return AddTimeForAnimations.FromSeconds(3, Match);

				yield return ActionDecorators.Send(new EffectPlayed()
				{
					EffectMessage = new networking.messages.effect.CombatResolutionEffect()
					{
						winner = attacker.AccountID,
						attackerScore = attackerScore,
						defenderScore = defenderScore
					}
				}, Match);

				yield return ActionDecorators.Fire(new Event("CombatResolvedWithVisuals"), Match);
				
				yield return AddTimeForAnimations.FromSeconds(1, Match);

				yield return ActionDecorators.Send(new EffectPlayed()
				{
					EffectMessage = new networking.messages.effect.CombatDismissEffect()
				}, Match);
				
				// The winner and the Resolution phase are stored before the Win and Lose card
				// abilities run, so those abilities can read who won.
				finalCombatInfo.Winner = attacker.AccountID;
				finalCombatInfo.combatPhase = CombatPhases.Resolution;
				yield return ActionDecorators.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, finalCombatInfo, Match), ip);
				foreach (Action action in TutorialCampaignEventEmitter.PostCombatWinAgainstHouse(im, defenderHouse, attacker, true))
				{
					yield return action;
				}
				
				yield return ActionDecorators.Fire(new Event("AttackerWinsCombat"), Match);
				
				// Uses the CombatInfo read at the start; the achievements check the zone and the
				// attacking units as they were when combat began.
				IronMapNode zone = combatInfo.GetCombatZoneEntity(Match);

				if (ip.HasStronghold(zone))
				{
					if (combatInfo.AttackingUnits(im).Exists(child => child.IronType() == data.IronTypes.SiegeEngine))
					{
						attacker.achievements.incrementCount(achievements.IronAchievements.BATTERING_CREW);
					}
				}

				if (zone.GetAttribute<FamilyHouses?>(IronAttributes.HomeArea).Value != attackerHouse)
				{
					attacker.achievements.incrementCount(achievements.IronAchievements.CONQUEROR);
				}

				// Casualties are the attacker's swords minus the defender's fortifications,
				// floored at 0, plus the skulls on the attacker's tides card. Example: 3 swords, 1
				// fortification and 1 skull gives max(2,0)+1 = 3.
				int discardCount = System.Math.Max(finalCombatInfo.AttackingSwords(Match) - finalCombatInfo.DefendingFortifications(Match), 0) + finalCombatInfo.GetTidesAttr(IronAttributes.Skulls, attacker);
				if (defender.GetAttributeValue<bool>(IronAttributes.SkipCasualties, false))
				{
					//Airborne hack
					discardCount = 0;
				}

				// Routed defenders and defending siege engines are removed outright before
				// casualties are counted. This runs even when SkipCasualties set discardCount to
				// 0.
				List<Entity> routed = finalCombatInfo.DefendingUnits(Match).Where(a => a.Routed()).ToList();
				foreach (Entity entity in routed)
				{
					yield return ActionDecorators.Targeting(new CombatDiscardPiece(attacker, Match), entity);
				}

				List<Entity> discardableSiegeEngineList = finalCombatInfo.DefendingUnits(Match).Where(unit => unit.IronType() == data.IronTypes.SiegeEngine).ToList();
				foreach (Entity entity in discardableSiegeEngineList)
				{
					yield return ActionDecorators.Targeting(new CombatDiscardPiece(attacker, Match), entity);
				}
				
				// The unit lists are re-read after those removals, so the casualty comparison
				// below only counts units still in play.
				List<Entity> defendingUnits = finalCombatInfo.DefendingUnits(Match);
				List<Entity> attackingUnits = finalCombatInfo.AttackingUnits(Match);
				
				// Example: 3 casualties against 2 remaining defenders discards both without a
				// choice. Against 4 defenders, the attacker picks 3 through
				// ChooseCombatUnitsToDiscard. A count of 0 discards nothing.
				if (discardCount >= defendingUnits.Count())
				{
					foreach (Entity piece in defendingUnits)
					{
						yield return ActionDecorators.Targeting(new CombatDiscardPiece(attacker, Match), piece);
					}
				}
				else if (discardCount > 0)
				{
					yield return new ChooseCombatUnitsToDiscard(attacker, defender, defendingUnits.ToList(), discardCount, Match);
				}
				
				// The achievement counter grows by the computed casualty count, even when fewer
				// units were actually left to discard.
				defender.achievements.incrementCount(achievements.IronAchievements.WHAT_IS_DEAD_MAY_NEVER_DIE, discardCount);

				if (im.IsTidesOfBattle)
				{
					// Skulls on the defender's tides card cost the winning attacker units too.
					// Here the roles flip: the defender chooses among the attacking units, and the
					// extra true argument is passed.
					int tidesSkullDiscardCount = finalCombatInfo.GetTidesAttr(IronAttributes.Skulls, defender);
					if (tidesSkullDiscardCount > 0 && !attacker.GetAttributeValue<bool>(IronAttributes.SkipCasualties, false))
					{
						yield return new ChooseCombatUnitsToDiscard(defender, attacker, attackingUnits, tidesSkullDiscardCount, Match, true);
						attacker.achievements.incrementCount(achievements.IronAchievements.WHAT_IS_DEAD_MAY_NEVER_DIE, tidesSkullDiscardCount);
					}
				}
				
				foreach (Action action in AttackerCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.WinCombat))
				{
					yield return action;
				}
				foreach (Action action in DefenderCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.LoseCombat))
				{
					yield return action;
				}
				
				// Only defenders still in the combat zone after casualties and the card abilities
				// need to retreat. Units already moved or discarded are dropped here.
				List<Entity> remainingUnits = defendingUnits.Where(unit => unit.Parent == finalCombatInfo.GetCombatZoneEntity(Match)).ToList();
				if (remainingUnits.Any())
				{
					finalCombatInfo.combatPhase = CombatPhases.Retreat;
					// The first search passes true; if it finds nothing, a second search without
					// that flag is tried. If both are empty, every remaining defender is
					// discarded, since there is nowhere to retreat.
					List<Entity> safeZones = defender.GetChoicesForRetreat(finalCombatInfo.GetCombatZoneEntity(Match), true);
					
					if (safeZones.IsEmpty())
					{
						safeZones = defender.GetChoicesForRetreat(finalCombatInfo.GetCombatZoneEntity(Match));
						
						if (safeZones.IsEmpty())
						{
							yield return TutorialCampaignEventEmitter.NoWhereToRetreat(im);
							foreach (Entity entity in remainingUnits)
							{
								yield return ActionDecorators.Targeting(new CombatDiscardPiece(attacker, Match), entity);
							}
						}
						else
						{
							// The march order token and the area holding it are marked inactive
							// before any retreat choice is offered.
							yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), marchInfo.orderToken);
							yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), marchInfo.orderToken.Parent);

							TargetPicker<Entity> picker = GetRetreatPicker(defender, safeZones);

							IronPlayer playerToRetreat = GetRetreatPlayer(defender);

							// When only the fallback zones exist, the chosen zone goes to
							// KillDownForSupplyRetreat rather than the plain retreat used in the
							// other branch.
							Action chain = ActionDecorators.Targeting(new KillDownForSupplyRetreat(Match), picker);

							yield return new SelectionAction(playerToRetreat, chain, "IronCanis.match.actions.CombatResolution.OpponentSpotToRetreatTo", Match);
						}
					}
					else
					{
						yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), marchInfo.orderToken);
						yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), marchInfo.orderToken.Parent);

						IronPlayer playerToRetreat = GetRetreatPlayer(defender);

						// GetRetreatPlayer may return another player than the defender, and the
						// picker's prompt changes to match.
						TargetPicker<Entity> picker = GetRetreatPicker(defender, safeZones);

						Action action = ActionDecorators.Targeting(new match.actions.RetreatAllWarPiecesOfHouseTo(Match, finalCombatInfo.GetCombatZoneEntity(Match), defenderHouse), picker);

						yield return new SelectionAction(playerToRetreat, action, "IronCanis.match.actions.CombatResolution.OpponentSpotToRetreatTo", Match);
					}
				}

				// The attacker's moves are wrapped in one GroupMoveUnits sequence, so they run as
				// a single group between Start and Stop.
				SequenceHelper groupMove = new SequenceHelper("GroupMoveUnits", Match);
				yield return groupMove.Start();

				foreach (Entity unit in attackingUnits)
				{
					// Only attackers whose parent is still the combat zone are included; units
					// removed as casualties are skipped.
					if (unit.Parent == zone)
					{
						yield return new MoveToDest(unit, zone, Match);
					}
				}
				yield return groupMove.Stop();

				IronMapNode winnerZone = finalCombatInfo.GetCombatZoneEntity(Match);
				// After the defenders have left, any garrison in the won zone is discarded, along
				// with an order token that does not belong to the attacker's house.
				Entity defenderGarrison = winnerZone.Children.Find(child => child.IronType() == data.IronTypes.Garrison);
				if (defenderGarrison != null)
				{
					yield return ActionDecorators.Targeting(new match.actions.DiscardPiece(Match), defenderGarrison);
				}
				Entity defenderOrder = winnerZone.Children.Find(child => child.IronType() == data.IronTypes.Order && child.House() != attackerHouse);
				if (defenderOrder != null)
				{
					yield return ActionDecorators.Targeting(new match.actions.DiscardPiece(Match), defenderOrder);
				}
				// When a vassal side wins, the power token goes to its commanding player rather
				// than to the vassal.
				if (attackerIsVassal)
				{
					yield return ActionDecorators.Targeting(new GainPowerToken(Match, 1), attacker.GetVassalCommander());
				}
				
				// The log message takes the winning house first and the losing house second; the
				// defender-win branch passes them the other way round.
				IEnumerable<Action> landBattleMessages = im.gameLogManager.CombatMessage(attackerHouse, defenderHouse, combatInfo.GetCombatZoneEntity(im));
				foreach (Action action in landBattleMessages)
				{
					yield return action;
				}
			}
			else
			{
				yield return AddTimeForAnimations.FromSeconds(3, Match);

				yield return ActionDecorators.Send(new EffectPlayed()
				{
					EffectMessage = new networking.messages.effect.CombatResolutionEffect()
					{
						winner = defender.AccountID,
						attackerScore = attackerScore,
						defenderScore = defenderScore
					}
				}, Match);
				
				yield return ActionDecorators.Fire(new Event("CombatResolvedWithVisuals"), Match);
				
				yield return AddTimeForAnimations.FromSeconds(1, Match);

				yield return ActionDecorators.Send(new EffectPlayed()
				{
					EffectMessage = new networking.messages.effect.CombatDismissEffect()
				}, Match);
				
				finalCombatInfo.Winner = defender.AccountID;
				finalCombatInfo.combatPhase = CombatPhases.Resolution;
				yield return ActionDecorators.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, finalCombatInfo, Match), ip);
				foreach (Action action in TutorialCampaignEventEmitter.PostCombatWinAgainstHouse(im, attackerHouse, defender, false))
				{
					yield return action;
				}
				
				// The same casualty rule runs from the defender's side. Example: 2 defending
				// swords against 1 attacking fortification and no skulls gives max(1,0)+0 = 1.
				int discardCount = System.Math.Max(finalCombatInfo.DefendingSwords(Match) - finalCombatInfo.AttackingFortifications(Match), 0) + finalCombatInfo.GetTidesAttr(IronAttributes.Skulls, defender);
				
				yield return ActionDecorators.Fire(new Event("DefenderWinsCombat"), Match);
				
				if (attacker.GetAttributeValue<bool>(IronAttributes.SkipCasualties, false))
				{
					//Airborne hack
					discardCount = 0;
				}

				List<Entity> discardableSiegeEngineList = finalCombatInfo.AttackingUnits(Match).Where(unit => unit.IronType() == data.IronTypes.SiegeEngine).ToList();
				foreach (Entity entity in discardableSiegeEngineList)
				{
					yield return ActionDecorators.Targeting(new CombatDiscardPiece(attacker, Match), entity);
				}

				// Read after the siege engines are gone, so the casualty comparison counts only
				// the units still left.
				List<Entity> remainingUnits = finalCombatInfo.AttackingUnits(Match);
				if (discardCount >= remainingUnits.Count)
				{
					foreach (Entity piece in remainingUnits)
					{
						yield return ActionDecorators.Targeting(new CombatDiscardPiece(defender, Match), piece);
					}
				}
				else if (discardCount > 0)
				{
					yield return new ChooseCombatUnitsToDiscard(defender, attacker, remainingUnits, discardCount, Match);
				}
				
				attacker.achievements.incrementCount(achievements.IronAchievements.WHAT_IS_DEAD_MAY_NEVER_DIE, discardCount);
				
				if (im.IsTidesOfBattle)
				{
					// Skulls on the attacker's tides card hit the winning defender. The attacker
					// chooses which defending units go, and the extra true argument is passed.
					int tidesSkullDiscardCount = finalCombatInfo.GetTidesAttr(IronAttributes.Skulls, attacker);
					if (tidesSkullDiscardCount > 0 && !defender.GetAttributeValue<bool>(IronAttributes.SkipCasualties, false))
					{
						List<Entity> defendingUnits = finalCombatInfo.DefendingUnits(Match);
						yield return new ChooseCombatUnitsToDiscard(attacker, defender, defendingUnits, tidesSkullDiscardCount, Match, true);
						defender.achievements.incrementCount(achievements.IronAchievements.WHAT_IS_DEAD_MAY_NEVER_DIE, tidesSkullDiscardCount);
					}
				}

				foreach (Action action in DefenderCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.WinCombat))
				{
					yield return action;
				}
				foreach (Action action in AttackerCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.LoseCombat))
				{
					yield return action;
				}
				
				// Filters the pre-casualty list down to units whose parent is still the combat
				// zone, so units discarded in between are left out.
				List<Entity> attackingUnits = remainingUnits.Where(unit => unit.Parent == finalCombatInfo.GetCombatZoneEntity(Match)).ToList();

				IronPlayer retreatPlayer = GetRetreatPlayer(attacker);

				// If another player controls the retreat, the loser's units go through a retreat
				// choice made by that player. Otherwise the attacker's units fall back without a
				// choice.
				if (retreatPlayer != attacker)
				{
					finalCombatInfo.combatPhase = CombatPhases.Retreat;
					// Unlike the defender's retreat, this search passes true twice and has no
					// fallback for an empty list; the picker is built from whatever the search
					// returns.
					List<Entity> safeZones = attacker.GetChoicesForRetreat(finalCombatInfo.GetCombatZoneEntity(Match), true, true);
					
					yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), marchInfo.orderToken);
					yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match), marchInfo.orderToken.Parent);

					TargetPicker<Entity> picker = GetRetreatPicker(attacker, safeZones);
						
					Action action = ActionDecorators.Targeting(new match.actions.RetreatAllWarPiecesOfHouseTo(Match, finalCombatInfo.GetCombatZoneEntity(Match), attackerHouse), picker);

					yield return new SelectionAction(retreatPlayer, action, "IronCanis.match.actions.CombatResolution.OpponentSpotToRetreatTo", Match);
				}
				else if (attackingUnits.Any())
				{
					SequenceHelper groupMove = new SequenceHelper("GroupMoveUnits", Match);
					Entity unit = attackingUnits.First();
					IronPlayer unitOwner = (IronPlayer) unit.OwningPlayer;
					Entity currentNode = unit.Parent;
					FamilyHouses family = unitOwner.House();
					// The sea path runs from the first unit's area to the area holding the march
					// order, for that unit's house. It is attached to the group move so the units
					// travel together along one route.
					List<EntityID> path = ip.GetSeaPath(family, currentNode, marchInfo.orderToken.Parent, new List<Entity>()).Select(a => a.EntityID).ToList();
					groupMove.Has(IronAttributes.SeaPath, path);
					yield return groupMove.Start();
					
					foreach (Entity attackingElement in attackingUnits)
					{
						// Each unit is marked routed before it is moved back to the area holding
						// the march order.
						yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.Routed, true, Match), attackingElement);
						yield return ActionDecorators.Targeting(new Move(marchInfo.orderToken.Parent, Match), attackingElement);
					}
					
					yield return groupMove.Stop();
				}
				
				// When a vassal defender wins, its commanding player gains the power token.
				if (defenderIsVassal)
				{
					yield return ActionDecorators.Targeting(new GainPowerToken(Match, 1), defender.GetVassalCommander());
				}
				
				IEnumerable<Action> landBattleMessages = im.gameLogManager.CombatMessage(defenderHouse, attackerHouse, combatInfo.GetCombatZoneEntity(im));
				foreach (Action action in landBattleMessages)
				{
					yield return action;
				}
			}
			
			// AfterCombat abilities run after both outcome branches but before any card leaves
			// play, so they still see both house cards.
			foreach (Action action in ChosenCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.AfterCombat))
			{
				yield return action;
			}
			
			// Each side keeps at most one tides card. FirstOrDefault lets a side with no card skip
			// its discard.
			if (im.IsTidesOfBattle)
			{
				Entity attackerTidesCard = attacker.TidesOfBattleArea.Children.FirstOrDefault();

				if (attackerTidesCard != null)
				{
					yield return ActionDecorators.Targeting(new Move(ip.TidesOfBattleDiscard, Match), attackerTidesCard);
				}
				
				Entity defenderTidesCard = defender.TidesOfBattleArea.Children.FirstOrDefault();

				if (defenderTidesCard != null)
				{
					yield return ActionDecorators.Targeting(new Move(ip.TidesOfBattleDiscard, Match), defenderTidesCard);
				}
			}

			// Re-read because the abilities above may have replaced the stored CombatInfo, for
			// example by changing the played cards.
			finalCombatInfo = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
			bool discardAttackingCard = true;

			// The shared EmptyHouseCard marks a side that played no real card. That side's discard
			// step is skipped, and its DiscardAfterPlay flag is never read.
			bool attackerIsNotEmptyCard = (TypedID)finalCombatInfo.AttackingCard != (TypedID)ip.EmptyHouseCard.EntityID;
			if (attackerIsNotEmptyCard)
			{
				discardAttackingCard = finalCombatInfo.GetAttackingCardEntity(Match).GetAttributeValue<bool>(IronAttributes.DiscardAfterPlay, true);
			}
			// When the played card is the last one in hand, the discard pile is returned to the
			// hand first. The played card is moved to discard only afterwards, so it is not among
			// the cards returned.
			if (attackerIsNotEmptyCard && attacker.Hand.Children.Count() == 1 && discardAttackingCard)
			{
				if (!attacker.IsAI)
				{
					yield return TutorialCampaignEventEmitter.PostCombat(im);
				}

				yield return new ShuffleBackToPile(attacker.Discard, attacker.Hand, Match);
			}

			bool discardDefendingCard = true;
			bool defenderIsNotEmptyCard = (TypedID)finalCombatInfo.DefendingCard != (TypedID)ip.EmptyHouseCard.EntityID;
			if (defenderIsNotEmptyCard)
			{
				discardDefendingCard = finalCombatInfo.GetDefendingCardEntity(Match).GetAttributeValue<bool>(IronAttributes.DiscardAfterPlay, true);
			}
			if (defenderIsNotEmptyCard && defender.Hand.Children.Count() == 1 && discardDefendingCard)
			{
				if (!defender.IsAI)
				{
					yield return TutorialCampaignEventEmitter.PostCombat(im);
				}

				yield return new ShuffleBackToPile(defender.Discard, defender.Hand, Match);
			}

			// A card whose DiscardAfterPlay is false stays where it is instead of going to the
			// discard pile.
			if (attackerIsNotEmptyCard && discardAttackingCard)
			{
				yield return ActionDecorators.Targeting(new Move(attacker.Discard, Match), finalCombatInfo.GetAttackingCardEntity(Match));
			}
			
			if (defenderIsNotEmptyCard && discardDefendingCard)
			{
				yield return ActionDecorators.Targeting(new Move(defender.Discard, Match), finalCombatInfo.GetDefendingCardEntity(Match));
			}
			
			// Runs after the cards have moved, for abilities that act on the discard pile or the
			// refreshed hand.
			foreach (Action action in ChosenCardsResolution(finalCombatInfo, data.attributes.HouseCardAbilities.AfterDiscardCombat))
			{
				yield return action;
			}
			
			if (attackerIsVassal)
			{
				// Every card a vassal side holds or has discarded goes back to the shared vassal
				// deck. Both lists are copied with ToList so the loops do not walk child lists
				// that each Move changes. The deck is then shuffled for the next vassal draw.
				List<Entity> cards = attacker.Hand.Children.ToList();
				foreach (Entity card in cards)
				{
					yield return ActionDecorators.Targeting(new Move(ip.VassalDeck, im), card);
				}
				List<Entity> discards = attacker.Discard.Children.ToList();
				foreach (Entity card in discards)
				{
					yield return ActionDecorators.Targeting(new Move(ip.VassalDeck, im), card);
					
				}
				yield return ip.VassalDeck.Shuffle();
			}
			
			if (defenderIsVassal)
			{
				List<Entity> cards = defender.Hand.Children.ToList();
				foreach (Entity card in cards)
				{
					yield return ActionDecorators.Targeting(new Move(ip.VassalDeck, im), card);
				}
				List<Entity> discards = defender.Discard.Children.ToList();
				foreach (Entity card in discards)
				{
					yield return ActionDecorators.Targeting(new Move(ip.VassalDeck, im), card);
				}
				yield return ip.VassalDeck.Shuffle();
			}
			
			// The stored CombatInfo is replaced with CombatInfo.Empty only after CombatDone fires,
			// so listeners can still read this combat's data.
			yield return ActionDecorators.Fire(new Event("CombatDone"), Match);

			yield return ActionDecorators.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, CombatInfo.Empty, Match), Match.Playmat);
		}

		/// <summary>
		/// Returns the player set in the playmat's RetreatPlayer attribute when it holds a real
		/// account, and the losing player when it is null or AccountID.Empty.
		/// </summary>
		private IronPlayer GetRetreatPlayer(IronPlayer loser)
		{
			AccountID retreatPlayer = ip.GetAttribute<AccountID>(IronAttributes.RetreatPlayer).Value;
			
			if (retreatPlayer != null && retreatPlayer != AccountID.Empty)
			{
				return (IronPlayer) Match.GetPlayerEntity(retreatPlayer);
			}
			else
			{
				return loser;
			}
		}

		/// <summary>
		/// Builds a pick among the given safe zones for whoever controls the retreat. When that
		/// player is not the loser, the prompt key is the "OtherPlayer" variant.
		/// </summary>
		private TargetPicker<Entity> GetRetreatPicker(IronPlayer loser, List<Entity> safeZones)
		{
			IronPlayer player = GetRetreatPlayer(loser);
			string prompt = player != loser ? "IronCanis.match.actions.CombatResolution.SpotToRetreatToOtherPlayer" : "IronCanis.match.actions.CombatResolution.SpotToRetreatTo";
			
			return (TargetPicker<Entity>)new SelectedFrom(safeZones, Match).WithPrompt(prompt)
				.WithContext(player);
		}

		/// <summary>
		/// Collects both cards' abilities of one type and returns their actions in Iron Throne
		/// order, lowest index first. A card marked IgnoreText cancels the opposing card's ability,
		/// and either side may end up empty.
		/// </summary>
		private IEnumerable<Action> ChosenCardsResolution(CombatInfo combatInfo, data.attributes.HouseCardAbilities abilityType)
		{
			bool attackerIgnoresCard = combatInfo.GetAttackingCardEntity(Match).GetAttributeValue<bool>(IronAttributes.IgnoreText, false);
			bool defenderIgnoresCard = combatInfo.GetDefendingCardEntity(Match).GetAttributeValue<bool>(IronAttributes.IgnoreText, false);
			abilities.IronAbilityDefinition attackerAbility = null;
			// Abilities sit as children of the card entity's first child. The ability chosen is
			// the first one whose HouseAbilityType equals the requested type, with None as the
			// default when the attribute is missing.
			Entity attackingCardEntity = combatInfo.GetAttackingCardEntity(Match)?.Children.First();
			if (attackingCardEntity != null && attackingCardEntity.Children.Any())
			{
				Entity ability = attackingCardEntity.Children.Find(ability => ability.GetAttributeValue<data.attributes.HouseCardAbilities>(IronAttributes.HouseAbilityType, data.attributes.HouseCardAbilities.None) == abilityType);
				if (ability != null && !defenderIgnoresCard)
				{
					attackerAbility = (abilities.IronAbilityDefinition) ability;
				}
			}
			abilities.IronAbilityDefinition defenderAbility = null;
			Entity defendingCardEntity = combatInfo.GetDefendingCardEntity(Match)?.Children.First();
			
			if (defendingCardEntity != null && defendingCardEntity.Children.Any())
			{
				Entity ability = defendingCardEntity.Children.Find(ability => ability.GetAttributeValue<data.attributes.HouseCardAbilities>(IronAttributes.HouseAbilityType, data.attributes.HouseCardAbilities.None) == abilityType);
				if (ability != null && !attackerIgnoresCard)
				{
					defenderAbility = (abilities.IronAbilityDefinition) ability;
				}
			}

			//Check to see if either card is blank
			if ((attackerAbility == null) && (defenderAbility == null))
			{
				return new List<Action>();
			}
			else if (attackerAbility == null)
			{
				return defenderAbility.Action(Match, context);
			}
			else if (defenderAbility == null)
			{
				return attackerAbility.Action(Match, context);
			}
			else
			{
				FamilyHouses attacker = Match.GetPlayerEntity(combatInfo.Attacker).House();
				int attackerIronThrone = ip.GetIronThroneIndex(attacker);
				FamilyHouses defender = Match.GetPlayerEntity(combatInfo.Defender).House();
				int defenderIronThrone = ip.GetIronThroneIndex(defender);

				if (attackerIronThrone < defenderIronThrone)
				{
					return attackerAbility.Action(Match, context).Concat(defenderAbility.Action(Match, context));
				}
				else
				{
					return defenderAbility.Action(Match, context).Concat(attackerAbility.Action(Match, context));
				}
			}
		}

		/// <summary>
		/// Yields the attacking card's actions for one ability type, or nothing when no matching
		/// ability is found. Unlike ChosenCardsResolution it does not order against the defender,
		/// so callers decide the sequence.
		/// </summary>
		private IEnumerable<Action> AttackerCardsResolution(CombatInfo combatInfo, data.attributes.HouseCardAbilities abilityType, bool skipIgnoreCheck = false)
		{
			bool defenderIgnoresCard = combatInfo.GetDefendingCardEntity(Match).GetAttributeValue<bool>(IronAttributes.IgnoreText, false);
			abilities.IronAbilityDefinition attackerAbility = null;
			Entity attackingCardEntity = combatInfo.GetAttackingCardEntity(Match)?.Children.First();
			if (attackingCardEntity != null && attackingCardEntity.Children.Any())
			{
				Entity ability = attackingCardEntity.Children.Find(ability => ability.GetAttributeValue<data.attributes.HouseCardAbilities>(IronAttributes.HouseAbilityType, data.attributes.HouseCardAbilities.None) == abilityType);
				if (ability != null && !defenderIgnoresCard || skipIgnoreCheck)
				{
					attackerAbility = (abilities.IronAbilityDefinition) ability;
				}
			}

			if (attackerAbility == null)
			{
				yield break;
			}
			
			foreach (Action action in attackerAbility.Action(Match, context))
			{
				yield return action;
			}
		}
		
		/// <summary>
		/// Mirror of AttackerCardsResolution for the defending card. Here the attacking card's
		/// IgnoreText flag is what is checked.
		/// </summary>
		private IEnumerable<Action> DefenderCardsResolution(CombatInfo combatInfo, data.attributes.HouseCardAbilities abilityType, bool skipIgnoreCheck = false)
		{
			bool attackerIgnoresCard = combatInfo.GetAttackingCardEntity(Match).GetAttributeValue<bool>(IronAttributes.IgnoreText, false);
			abilities.IronAbilityDefinition defenderAbility = null;
			Entity defendingCardEntity = combatInfo.GetDefendingCardEntity(Match)?.Children.First();
			
			if (defendingCardEntity != null && defendingCardEntity.Children.Any())
			{
				Entity ability = defendingCardEntity.Children.Find(ability => ability.GetAttributeValue<data.attributes.HouseCardAbilities>(IronAttributes.HouseAbilityType, data.attributes.HouseCardAbilities.None) == abilityType);
				if (ability != null && !attackerIgnoresCard || skipIgnoreCheck)
				{
					defenderAbility = (abilities.IronAbilityDefinition) ability;
				}
			}

			if (defenderAbility == null)
			{
				yield break;
			}
			
			foreach (Action action in defenderAbility.Action(Match, context))
			{
				yield return action;
			}
		}

		/// <summary>
		/// Finds the support orders that can reach the combat zone, applies or offers each one in
		/// Iron Throne order, records alliance achievements and sends the post-support effect. It
		/// yields one SelectionAction for each order that needs a decision.
		/// </summary>
		private IEnumerable<Action> AddSupportChoices(CombatInfo combatInfo)
		{
			IronMapNode zone = combatInfo.GetCombatZoneEntity(Match);

			// A zone with no NeighborEntities attribute gets an empty list, so no support orders
			// are found.
			var neighbors = zone.GetAttributeValue<List<EntityID>>(TCAttributes.NeighborEntities, new List<EntityID>()).Select(a => Match.Entities[a]);

			List<Entity> supportOrders = new List<Entity>();

			foreach (Entity neighbor in neighbors)
			{
				bool ableToSupport = ip.AbleToSupport(zone, neighbor);

				foreach (Entity child in neighbor.Children)
				{
					// At most one support order is taken from each neighbour, and only when
					// AbleToSupport allows that neighbour to support the zone.
					if ((child.IronType() == data.IronTypes.Order) && child.OrderTypes().Contains(data.OrderTypes.Support) && ableToSupport)
					{
						supportOrders.Add(child);

						break;
					}
				}

				// A port can support only a sea combat, and only when its port faces this exact
				// sea. Its orders are checked separately from the land area that owns the port, so
				// a neighbour can contribute twice.
				if (neighbor.HasPort())
				{
					IronMapNode neighborZone = (IronMapNode) neighbor;
					ArchetypeID portSea = zone.GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty);
					
					if (neighborZone.Port.Parent.PortSeaDirection() == portSea)
					{
						bool zoneIsSea = zone.IronType() == data.IronTypes.Sea;
						
						foreach (Entity child in neighborZone.Port.Children)
						{
							if ((child.IronType() == data.IronTypes.Order) && child.OrderTypes().Contains(data.OrderTypes.Support) && zoneIsSea)
							{
								supportOrders.Add(child);

								break;
							}
						}
					}
				}
			}

			// Orders are handled in Iron Throne order, so a player with a lower index decides
			// first.
			supportOrders = supportOrders.OrderBy(order => ip.GetIronThroneIndex(order.OwningPlayer.House())).ToList();
			List<IronPlayer> supportPlayers = new List<IronPlayer>();

			if (supportOrders.Any())
			{
				yield return new SetCombatPhase(CombatPhases.ChoosingSupports, Match);
			}

			foreach (Entity order in supportOrders)
			{
				IronPlayer player = (IronPlayer) order.OwningPlayer;
				//Airborne hack
				
				bool selfOnly = ((IronPlayer)Match.GetPlayerEntity(combatInfo.Attacker)).Hand.Children.Exists(child => child.GetAttributeValue<bool>(IronAttributes.RequiresSelfSupportSelection, false));
				bool selfOnlyDefender = ((IronPlayer)Match.GetPlayerEntity(combatInfo.Defender)).Hand.Children.Exists(child => child.GetAttributeValue<bool>(IronAttributes.RequiresSelfSupportSelection, false));

				// A combatant's own support order is applied without asking unless a card in that
				// combatant's hand carries RequiresSelfSupportSelection. In that case the
				// combatant gets a choice like any other supporter.
				if ((combatInfo.Attacker == player.AccountID) && !selfOnly)
				{
					yield return new ProvideSupport(Match, 0, order, player.AccountID);
				}
				else if ((combatInfo.Defender == player.AccountID) && !selfOnlyDefender)
				{
					yield return new ProvideSupport(Match, 1, order, player.AccountID);
				}
				else
				{
					// Only players who are given a choice are listed. The list is later sent as
					// EligibleSupporters in the post-support effect.
					supportPlayers.Add(player);

					List<Action> actionChoices = new List<Action>();
					List<LocalizableText> choices = new List<LocalizableText>();
					bool addDecline = false;
					
					// A combatant who is asked may support only their own side. A third party may
					// support either side, and the addDecline flag selects the wider prompt.
					if (combatInfo.Attacker == player.AccountID)
					{
						actionChoices.Add(new ProvideSupport(Match, 0, order, player.AccountID));
						choices.Add(new LocalizableText("supportAttacker"));
					}
					else if (combatInfo.Defender == player.AccountID)
					{
						actionChoices.Add(new ProvideSupport(Match, 1, order, player.AccountID));
						choices.Add(new LocalizableText("supportDefender"));
					}
					else
					{
						actionChoices.Add(new ProvideSupport(Match, 0, order, player.AccountID));
						choices.Add(new LocalizableText("supportAttacker"));

						actionChoices.Add(new ProvideSupport(Match, 1, order, player.AccountID));
						choices.Add(new LocalizableText("supportDefender"));

						addDecline = true;
					}
					
					// Declining is a NoopAction added as the last choice, so every supporter who
					// is asked can pass.
					actionChoices.Add(new NoopAction(Match));
					choices.Add(new LocalizableText("declineSupport"));

					string prompt = addDecline ? "IronCanis.match.actions.CombatResolution.Support" : "IronCanis.match.actions.CombatResolution.SupportSelf";

					Action action = ActionDecorators.Targeting(new CustomChoiceActions(Match, actionChoices.ToArray()),
						new SelectedCustomChoice(Match, choices.ToArray()).WithSource(order.EntityID).WithPrompt(prompt)
							.WithKind("CustomChoicePick")).WithContext(player);
					yield return new SelectionAction(player, action, "IronCanis.match.actions.CombatResolution.OpponentSupport", Match);
				}
			}

			// Each combatant earns the alliance achievement when any support on their side comes
			// from another player.
			if (combatInfo.AttackingSupport.Exists(supportInfo => supportInfo.player != combatInfo.Attacker)) {
                ((IronPlayer) Match.GetPlayerEntity(combatInfo.Attacker)).achievements.incrementCount(achievements.IronAchievements.ALLIANCE);
            }
            if (combatInfo.DefendingSupport.Exists(supportInfo => supportInfo.player != combatInfo.Defender)) {
                ((IronPlayer) Match.GetPlayerEntity(combatInfo.Defender)).achievements.incrementCount(achievements.IronAchievements.ALLIANCE);
            }
			
			yield return AddTimeForAnimations.FromMillis(2500, Match);

			yield return ActionDecorators.Send(new EffectPlayed()
			{
				EffectMessage = new networking.messages.effect.CombatPostSupportEffect()
				{
					EligibleSupporters = supportPlayers.Select(p => ((Entity) p).OwningPlayer.AccountID).ToList()
				}
			}, Match);
		}

		/// <summary>
		/// Deals one tides of battle card to each side, visible only to its owner. When the deck
		/// runs out, the discard pile is shuffled back first. It then offers the sword holder a
		/// redraw and finally resets both cards' visibility lists to empty.
		/// </summary>
		private IEnumerable<Action> ValyrianTidesOfBattleChoice(IronPlayer valyrianPlayer, IronPlayer attacker, IronPlayer defender)
		{
			yield return new SetCombatPhase(CombatPhases.TidesOfBattleCardsAndChoice, Match);

			// The refill check is repeated before each draw, because the attacker's draw can empty
			// the deck.
			if (ip.TidesOfBattleDeck.Children.IsEmpty())
			{
				yield return new ShuffleBackToPile(ip.TidesOfBattleDiscard, ip.TidesOfBattleDeck, Match);
			}

			Entity attackerTidesCard = ip.TidesOfBattleDeck.Children.First();
			
			yield return ActionDecorators.Targeting(new ChangeAttribute<List<AccountID>>(IronAttributes.VisibleToAccounts, 
				new List<AccountID>{attacker.AccountID}.ToList(), Match), attackerTidesCard);
			yield return ActionDecorators.Targeting(new Move(attacker.TidesOfBattleArea, Match), attackerTidesCard);

			if (ip.TidesOfBattleDeck.Children.IsEmpty())
			{
				yield return new ShuffleBackToPile(ip.TidesOfBattleDiscard, ip.TidesOfBattleDeck, Match);
			}
			
			Entity defenderTidesCard = ip.TidesOfBattleDeck.Children.First();
			
			yield return ActionDecorators.Targeting(new ChangeAttribute<List<AccountID>>(IronAttributes.VisibleToAccounts, 
				new List<AccountID>{defender.AccountID}.ToList(), Match), defenderTidesCard);
			yield return ActionDecorators.Targeting(new Move(defender.TidesOfBattleArea, Match), defenderTidesCard);

			if ((valyrianPlayer != null) && !ip.SwordToken.Routed())
			{
				Action decline = new NoopAction(Match);

				// If the deck is empty at this point, the shuffle-back runs first inside the
				// chain. This way ReplaceTidesOfBattleCard has a card to draw.
				if (ip.TidesOfBattleDeck.Children.IsEmpty())
				{
					decline = new ShuffleBackToPile(ip.TidesOfBattleDiscard, ip.TidesOfBattleDeck, Match);
				}

				// The replaced card belongs to the attacker when the sword holder is the
				// attacker's commanding player, and otherwise to the defender.
				IronPlayer valyrianPlayerOwner = attacker.GetVassalCommander() == valyrianPlayer ? attacker: defender;
				ChainedAction nextAction = new ChainedAction(Match, new[] {decline, new ReplaceTidesOfBattleCard(valyrianPlayerOwner, Match)});
				
				Action action = ActionDecorators.Targeting(new CustomChoiceActions(Match, new Action[] {nextAction, new NoopAction(Match)}),
					new SelectedCustomChoice(Match, new LocalizableText[] {new LocalizableText("useSword"), new LocalizableText("passSword")})
						.WithPrompt("IronCanis.match.actions.CombatResolution.Tides.UseSword")
						.WithKind("CustomChoicePick")).WithContext(valyrianPlayer);
				yield return new SelectionAction(valyrianPlayer, action, "IronCanis.match.actions.CombatResolution.OpponentUseSword", Match);
			}

			// Both cards' visibility lists are reset to empty, so neither stays limited to its
			// owner. This uses First() and expects each side to still hold its card here.
			yield return ActionDecorators.Targeting(new ChangeAttribute<List<AccountID>>(IronAttributes.VisibleToAccounts, 
				new List<AccountID>(), Match), attacker.TidesOfBattleArea.Children.First());
			yield return ActionDecorators.Targeting(new ChangeAttribute<List<AccountID>>(IronAttributes.VisibleToAccounts, 
				new List<AccountID>(), Match), defender.TidesOfBattleArea.Children.First());
		}
	}
}
