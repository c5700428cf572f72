/*
 * Carries a player's march order through to its end. It stores march info, marks the order and its
 * region active, then loops asking the selecting player to move units, setting or clearing combat
 * info on each pass. After the loop it offers to leave power in an emptied land region and runs
 * neutral-force or regular combat. It then discards stranded enemy power tokens and neutral
 * forces, handles abandoned ships at ports, refreshes scores, supply and land counts, and
 * deactivates the order, returning it to the pool when it stayed at its start. Finished becomes
 * false on cancel or a failed neutral-force combat.
 */
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.messages.outgoing;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.events;
using Canis.messages.effect;
using Canis.utils.localization;
using Canis.context.targetpickers;
using IronCanis.match.targetpickers;
using gamelib.IronCanis.entities;
using IronCanis.networking.messages.effect;
using gamelib.IronCanis.match.actions;
using lib.IronCanis.match.actions;

namespace IronCanis.match.actions
{
    public class MarchResolution : global::Canis.actions.Action
    {
        private readonly IronPlayer player;
        /// <summary>
        /// Public, so the code that yields this action can check afterwards whether the march
        /// completed.
        /// </summary>
        public bool Finished = true;

        /// <summary>
        /// Drives the move loop and is set from each pass's SelectionMade.
        /// </summary>
        private bool notDone = true;
        public MarchResolution(global::Canis.Match m, IronPlayer player) : base(m)
        {
            this.player = player;
        }

        public override IEnumerable<global::Canis.actions.Action> execute()
        {
            IronMatch im = ((IronMatch)Match);
            IronPlaymat ip = ((IronPlaymat)Match.Playmat);
            Entity marchOrder = ip.GetOrder(context.Target);
            IronPlayer selectingPlayer = player.GetVassalCommander();
            // The attribute read on the next line depends on this yielded change having been
            // applied first.
            yield return SetMarchInfo(marchOrder);
            MarchInfo marchInfo = ip.GetAttribute<MarchInfo>(IronAttributes.MarchInfo).Value;
            // For an order on a port, the opponent sees the port wording and the selection points
            // at the port's parent region, not at the port.
            bool targetPort = marchOrder.Parent.IronType() == IronTypes.Port;
            string selectionUpdaterString = targetPort ? "IronCanis.match.actions.OpponentMarchResolutionPort" : "IronCanis.match.actions.OpponentMarchResolution";
            Entity selectionUpdaterEntity = targetPort ? marchOrder.Parent.Parent : marchOrder.Parent;
            yield return global::IronCanis.match.actions.SelectionUpdater.MakesSelection(selectingPlayer, selectionUpdaterString, selectionUpdaterEntity, Match);
            yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, true, Match)
                .Targeting(marchOrder);
            yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, true, Match)
                .Targeting(marchOrder.Parent);
            while (notDone)
            {
                // Switches to the confirm prompt once any marching unit has left the starting
                // region.
                string pickerString = marchInfo.entities.Any(
                    child => child.Parent != marchInfo.startingRegion)
                    ?"IronCanis.match.actions.ConfirmMarch"
                    : "IronCanis.match.actions.MarchResolution";
                List<MoveKey> validkeys = player.GetMoveSelectionRequirements(marchInfo);
                LocalizableText invalidText = player.GetCurrentMoveInvalidText(marchInfo);
                TargetPicker<MoveChoice> picker = (TargetPicker<MoveChoice>)new MovePicker(validkeys, invalidText, Match)
                    .WithKind("MarchResolution")
                    .WithPrompt(pickerString)
                    .WithContext(selectingPlayer);

                MoveUnitsFromMoveChoice moveUnits = new MoveUnitsFromMoveChoice(Match);
                // The move's child actions are yielded inline, so after this foreach the moveUnits
                // instance holds SelectionMade, BackedOut and Canceled for this pass.
                foreach(Action act in moveUnits
                    .Targeting(picker))
                {
                    yield return act;
                }

                if (marchInfo.CombatStarted())
                {
                    Entity combatZone = marchInfo.GetCombatZone();
                    // Resetting Combat Info for new Combat
                    CombatInfo newCombat = new CombatInfo(Match, combatZone.EntityID, 
                        marchInfo.orderToken.OwningPlayer.AccountID, marchInfo.startingRegion.EntityID);
                    // Strengths are captured once, when combat starts, from the attacking and
                    // defending orders plus support.
                    newCombat.combatPhase = CombatPhases.Initiated;
                    newCombat.InitialAttackingStrength = newCombat.GetAttackOrderAndSupportAmt(Match);
                    newCombat.InitialDefendingStrength = newCombat.GetDefendOrderAndSupportAmt(Match);

                    yield return new AddInitialDefendingSupport(Match, newCombat);
                    // Stored after the initial defending support has been yielded.
                    yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, newCombat, Match)
                        .Targeting(Match.Playmat);

                }
                else // clean up combat info if zone has moved and players haven't selected custom moves
                {
                    foreach (var action in ClearCombat())
                    {
                        yield return action;
                    }
                }

                // Fired on every pass, whether the units moved, backed out or canceled.
                yield return new Event("UnitMoved").Fire(Match);
                // If we prefer to back the march up
                if(moveUnits.BackedOut != null || moveUnits.Canceled)
                {
                    foreach(var ent in marchInfo.entities)
                    {
                        // If Entity is not actually back at it's first point
                        if(ent.Parent != marchInfo.orderToken.Parent)
                        {
                            // Each marching unit that is not on the order token's region is moved
                            // back there.
                            yield return new global::Canis.actions.Move(marchInfo.orderToken.Parent, Match)
                                .Targeting(ent);
                        }
                    }

                    yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match)
                        .Targeting(marchOrder);
                    yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match)
                        .Targeting(marchOrder.Parent);

                    if(moveUnits.BackedOut != null)
                    {
                        // If we were a backout, make the actual march order active here
                        Entity newMarchOrder = Match.Entities[moveUnits.BackedOut];
                        // The march switches to the order entity named by BackedOut: fresh march
                        // info is stored and re-read, and that order and its region become active.
                        yield return SetMarchInfo(newMarchOrder);
                        marchInfo = ip.GetAttribute<MarchInfo>(IronAttributes.MarchInfo).Value;
                        marchOrder = newMarchOrder;
                        yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, true, Match)
                            .Targeting(marchOrder);
                        yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, true, Match)
                            .Targeting(marchOrder.Parent);
                    }

                    // clean up combat info if we backout or cancel after initiating combat
                    foreach (var action in ClearCombat())
                    {
                        yield return action;
                    }
                    
                    // If we wish to cancel the action, don't allow it to finish
                    if(moveUnits.Canceled)
                    {
                        // Cancel ends execution here, before the selection is finished and before
                        // any cleanup below.
                        Finished = false;
                        yield break;
                    }
                    else
                    {
                        // Skips the SelectionMade update, so the loop runs again with notDone
                        // still true.
                        continue;
                    }
                }
                // A pass with a selection asks again; a pass with no selection ends the movement
                // loop.
                notDone = moveUnits.SelectionMade;
            }

            yield return SelectionUpdater.SelectionFinished(selectingPlayer, Match);

            FamilyHouses unitHouse = marchOrder.House();
            Entity startRegion = marchInfo.orderToken.Parent;
            // Leaving power is considered only when that count check on the house's pieces in the
            // start region fails and the start region is not the player's home area.
            if(!ip.FriendlyPieceCountGreaterThanExists(unitHouse, 1, startRegion)
                && player.GetHomeArea() != startRegion)
            {
                // If there is no more units in that area
                Entity firstPower = player.PowerPool.Children.FirstOrDefault();
                // Requires a power token in the player's pool and a land start region.
                if(firstPower != null && startRegion.IronType() == IronTypes.Land)
                {
                    yield return new Event("PreLeavePower")
                        .Fire(Match);

                    // Don't ask a vassal player
                    if(player.IsVassal())
                    {
                        // A vassal's token is placed on the starting region without a prompt.
                        yield return new global::Canis.actions.Move(marchInfo.startingRegion, Match).Targeting(firstPower);
                    }
                    else
                    {
                        TextVariables textVars = new TextVariables();
                        textVars = textVars.WithObject("[area]", 
                            marchOrder.Parent.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
                        LocalizableTextVariables prompt = new LocalizableTextVariables(
                            "IronCanis.match.actions.MarchResolution.DoYouWantToLeavePower", textVars);

                        // We don't want to raid power because the player didn't do anything specifically to do this
                        global::Canis.actions.Action leavePowerChoice = new CustomChoiceActions(Match, 
                            new RaidPower(Match, player, marchOrder.Parent, false), 
                            new NoopAction(Match))
                            .Targeting(((TargetPicker<int>)new SelectedCustomChoice(Match, 
                            new LocalizableText("IronCanis.match.actions.MarchResolution.LeavePower"),
                            new LocalizableText("IronCanis.match.actions.MarchResolution.PassPower"))
                            .WithSource(player.EntityID))
                            .WithPrompt(prompt)
                            .WithKind("CustomChoicePick"))
                            .WithContext(player);

                        // The responses map to the choice labels by index: 0 runs RaidPower on the
                        // order's region and 1 is a no-op. SelectionAction shows the
                        // opponent-waiting message while the player decides.
                        yield return new SelectionAction(player, leavePowerChoice, 
                            "IronCanis.match.actions.MarchResolution.OpponentDoYouWantToLeavePower", Match);

                    }
                }
            }

            // Both flags feed the final check on returning the order. successfulCombat stays true
            // when there is no combat or a regular combat.
            bool didHaveCombat = false;
            bool successfulCombat = true;

            Entity marchCombatZone = marchInfo.GetCombatZone();
            if (marchInfo.CombatStarted())
            {
                // wait some time before combat starts
                yield return AddTimeForAnimations.FromSeconds(1, Match);
                yield return new EffectPlayed()
                {
                    EffectMessage = new CombatInitiatedEffect()
                }.Send(Match, true, false);

                if (ip.GetNeutralForce(marchCombatZone) != null)
                {
                    NeutralForceCombat combatAction = new NeutralForceCombat(marchInfo, Match);
                    yield return combatAction;
                    // Only the neutral-force path reports failure; the regular combat's outcome is
                    // not read here.
                    successfulCombat = combatAction.Succeeded;
                    if (!successfulCombat)
                    {
                        Finished = false;
                    }
                }
                else
                {
                    yield return new CombatResolution(marchInfo, Match);
                }
                didHaveCombat = true;
            }

            foreach(var unitParent in marchInfo.entities.Select(a => a.Parent).Distinct())
            {
                // For each region the marching units ended in, an enemy power token is discarded
                // only when exactly one such token is present.
                var piecesNotOnSameHouse = unitParent.Children.Where(
                    child => child.IronType() == IronTypes.Power && child.House() != unitHouse)
                    .ToArray();
                // If there are Enemy pieces alone with the unit of the given house
                if(piecesNotOnSameHouse.Length == 1)
                {
                    yield return new DiscardPiece(Match).Targeting(
                        piecesNotOnSameHouse[0]);
                }
            }

            // Discard Neutral Forces for the opponent
            foreach(var neutralForce in marchInfo.entities.Select(unit => ip.GetNeutralForce(unit.Parent)).Distinct())
            {
                // Neutral Force Exists
                if(neutralForce != null)
                {
                    // Distinct keeps a neutral force shared by several units' regions from being
                    // discarded twice; regions without one give null and are skipped.
                    yield return new DiscardPiece(Match).Targeting(neutralForce);
                }
            }

            // Monopoly of Sea checks
            IEnumerable<Entity> playerArea = player.GetControlledNodes();
            // monopoly of sea check
            // If we have a port, and there are ships, and we don't control this point, you cannot control the port
            if(marchInfo.startingRegion.HasPort() && ((IronMapNode)marchInfo.startingRegion).Port.Children.Any() 
                && !playerArea.Contains(marchInfo.startingRegion))
            {
                // If the player no longer controls the starting region but its port still holds
                // ships, those ships are dealt with as abandoned.
                yield return new StealOrDestroyAbandonedShips(Match, (IronMapNode)marchInfo.startingRegion);
            }
            // Each destination region and the combat zone is visited once; OfType also drops a
            // null combat zone and any entity that is not an IronMapNode.
            foreach(var mapnodes in marchInfo.entities.Select(a => a.Parent)
                .Append(marchCombatZone).Distinct()
                .OfType<IronMapNode>())
            {
                // If you are winning the game, the combat action that ended the game should handle any monopoly
                if (mapnodes.HasPort() && !Match.Playmat.GetAttributeValue<bool>(IronAttributes.GameOver, false))
                {
                    yield return new StealOrDestroyAbandonedShips(Match, mapnodes);
                }
            }

            // Calculate Player scores
            yield return new UpdatePlayersScores(Match);

            yield return new UpdatePlayersPotentialSupply(Match);

            // Update each the land area controlled for each player
            foreach(var p in im.TurnOrderedPlayers)
            {
                // Area Controlled Check
                int newAreaCount = p.GetControlledNodes().Count(area => area.IronType() == IronTypes.Land);
                // Only players whose land count changed get an attribute action.
                if(p.GetAttributeValue<int>(IronAttributes.TotalLandAreaControlled, 0) != newAreaCount)
                {
                    yield return new ChangeAttribute<int?>(IronAttributes.TotalLandAreaControlled, newAreaCount, Match)
                        .Targeting(p);
                }
            }

            // Make sure to turn off the move order
            if (marchOrder.IsActive())
            {
                yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match)
                    .Targeting(marchOrder);
            }
            if(marchOrder.Parent.IsActive())
            {
                yield return new ChangeAttribute<bool?>(IronAttributes.IsActive, false, Match)
                    .Targeting(marchOrder.Parent);
            }

            // If the march was waived entirely
            if(marchInfo.startingRegion == marchOrder.Parent && successfulCombat)
            {
                // noMovement holds only when every unit is still in the start region and no combat
                // occurred. The order then returns to the pool inside an OrderWaived sequence
                // after a two-second wait; otherwise it returns at once.
                bool noMovement = marchInfo.entities.All(child => child.Parent == marchInfo.startingRegion) && !didHaveCombat;
                var moveAction = new Move(player.OrderPool, Match, 0)
                    .Targeting(marchOrder);

                if (noMovement)
                {
                    // Wait for any animations to end before firing the visuals
                    yield return AddTimeForAnimations.FromSeconds(2, Match);
                    // if the march was waived, fire an event for the animation
                    var sequenceHelper = new SequenceHelper("OrderWaived", Match);

                    yield return sequenceHelper.Start();
                    yield return moveAction;
                    yield return sequenceHelper.Stop();
                }
                else
                {
                    yield return moveAction;
                }
            }

            // Called directly on the player rather than yielded as an action.
            player.achievements.KingInTheNorthCheck(ip);

            yield return new Event("PostMarchResolution").Fire(Match);
            
        }

        /// <summary>
        /// Builds fresh march info from the order and returns the action that stores it on the
        /// playmat without applying it, so callers must yield it before reading the attribute.
        /// </summary>
        private Action SetMarchInfo(Entity marchOrder)
        {
            IronPlaymat ip = ((IronPlaymat)Match.Playmat);
            MarchInfo marchInfo = new MarchInfo(marchOrder, ip);
            return new ChangeAttribute<MarchInfo>(IronAttributes.MarchInfo, marchInfo, Match)
                .Targeting(ip);
        }

        // Helper function to clear all combat attribute
        private IEnumerable<Action> ClearCombat()
        {
            // Yields nothing when no combat info is set, so it can be called on every pass;
            // otherwise it replaces the info with CombatInfo.Empty.
            var currentCombatInfo = Match.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

            if (currentCombatInfo != null)
            {
                yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, CombatInfo.Empty, Match)
                    .Targeting(Match.Playmat);
            }
        }
    }
}
