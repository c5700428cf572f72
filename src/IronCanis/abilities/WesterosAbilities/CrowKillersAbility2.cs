/*
 * Makes each player listed as a simultaneous wildling loser give up as many as two of their
 * Knights on the board. Players are handled in ascending Iron Throne spot order. For each player,
 * the number of Knights affected (at most two) is weighed against the Footmen left in that
 * player's footman pool. Knights become Footmen while pool Footmen remain, and the rest are
 * discarded. When the outcome is fixed, the actions are yielded directly; when the player has a
 * choice, SelectionActions hand the picking to that player. Both KillActs overloads pan the camera
 * to each Knight before discarding it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Canis.actions;
using Canis.context;
using Canis.utils;
using Canis.utils.localization;
using Canis.utils.ids;
using Canis.messages.effect;
using Canis.json;
using Canis.entities;
using IronCanis.data;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.targetpickers;
using IronCanis.archetypes.cardArchs;
using IronCanis.networking.messages.effect;
using gamelib.IronCanis.entities;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities {
    public class CrowKillersAbility2 : IronAbilityDefinition {
        /// <summary>
        /// One ID per class, shared by every instance and returned by GetAbilityID.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "CrowKillersAbility2";
        public override AbilityID GetAbilityID() { return AbilityID; }
        public CrowKillersAbility2(Canis.Match m, string name, PlayerEntity owningPlayer = null)
            : base(m, name, owningPlayer) {
        }

        public CrowKillersAbility2(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent) {
        }

        /// <summary>
        /// Yields actions lazily for each target player. Every branch below affects exactly maxKill
        /// Knights in total, whether by discarding them, replacing them automatically, or letting
        /// the player pick.
        /// </summary>
        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Canis.context.Context context) {
            IronPlaymat playmat = (IronPlaymat)Match.Playmat;

            // A missing loser list gives no players and so no actions. A player without an
            // IronThroneSpot sorts as spot 0, ahead of spots 1 and up.
            var targetPlayers = playmat.GetAttributeValue(IronAttributes.SimultaneousWildlingLosers, new List<AccountID>()).Select(a => (IronPlayer)Match.GetPlayerEntity(a)).OrderBy(a => a.GetAttributeValue(IronAttributes.IronThroneSpot, 0)).ToList();
            
            foreach (var targetPlayer in targetPlayers) {

                var house = targetPlayer.House();
                var knights = playmat.GetWarPiecesInPlay(house).Where(piece => piece.IronType() == IronTypes.Knight).ToList();

                // Example: 3 Knights and 1 pool Footman give maxKill 2 and numKnightsMustDie 1,
                // which reaches the final branch. 1 Knight and 5 Footmen give maxKill 1 and
                // numKnightsMustDie -4.
                int maxKill = Math.Min(2, knights.Count);
                int currFoots = targetPlayer.FootmanPool.Children.Count;
                // Negative when the pool holds more Footmen than needed; only a positive value
                // means some Knights are discarded rather than replaced.
                int numKnightsMustDie = maxKill - currFoots;

                // With no pool Footmen, numKnightsMustDie equals maxKill, so this holds only when
                // the player has two or fewer Knights, and every one of them is discarded. A
                // player with zero Knights also lands here and yields nothing.
                if (currFoots == 0 && numKnightsMustDie >= knights.Count) {
                    foreach (var act in KillActs(knights)) {
                        yield return act;
                    }
                }
                else if (currFoots >= maxKill && maxKill >= knights.Count) {
                    // Reached when the player has two or fewer Knights and at least that many pool
                    // Footmen, so each Knight is replaced by a Footman in its parent after the
                    // camera pans there. A player with Footmen but no Knights lands here with
                    // nothing to do.
                    foreach (var piece in knights) {
                        var node = piece.Parent.Index();
                        yield return new EffectPlayed() {
                            EffectMessage = new PanToLocationEffect() { Node = node }
                        }.Send(Match, true, false);

                        yield return new ReplaceUnit(IronTypes.Knight, IronTypes.Footman, targetPlayer, piece.Parent, Match);
                    }
                }
                else {
                    // Here the player has more Knights than maxKill, or too few Footmen for all of
                    // them. A value of zero or below means the pool covers the whole loss, so the
                    // player picks exactly maxKill Knights to become Footmen; for example, 3
                    // Knights and 2 Footmen mean picking 2.
                    if (numKnightsMustDie <= 0) {
                        Action replaceAction;
                        replaceAction = new UpgradeChosenPieces(IronTypes.Footman, Match, true)
                                .Targeting((TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses>)new SelectTargetsFrom(new Dictionary<Canis.utils.ids.EntityID, Networking.selection.targetinformation.TargetInformation[]>(){
                                        {((Entity)targetPlayer).EntityID,
                                            new Networking.selection.targetinformation.TargetInformation[]{
                                                new Networking.selection.targetinformation.EntityListTargetInformation() {
                                                    ValidTargets = knights.Select(a => a.EntityID).ToArray(),
                                                    NumberToSelect = maxKill,
                                                    MinimumToSelect = maxKill,
                                                    Forced = true,
                                                    TargetPrompt = new LocalizableTextVariables("IronCanis.abilities.WesterosAbilities.CrowKillersAbility2")
                                                }
                                            } } },
                                        Match,
                                        false,
                                        true,
                                        true)
                                        .WithPrompt("IronCanis.abilities.WesterosAbilities.CrowKillersAbility2")
                                        .WithContext(targetPlayer)
                                    );
                        yield return new SelectionAction(targetPlayer, replaceAction, "IronCanis.abilities.WesterosAbilities.OpponentCrowKillersAbility2", Match);
                    }
                    else { //currFoots could be anything except greater then maxKill
                        // Split choice: the player first picks currFoots Knights to become
                        // Footmen, then numKnightsMustDie Knights to discard. 2 Knights and 1
                        // Footman give one replacement and one discard; 3 Knights and no Footmen
                        // make the first pick ask for zero.
                        Action replaceAction;
                        replaceAction = new UpgradeChosenPieces(IronTypes.Footman, Match, true)
                                .Targeting((TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses>)new SelectTargetsFrom(new Dictionary<Canis.utils.ids.EntityID, Networking.selection.targetinformation.TargetInformation[]>(){
                                        {((Entity)targetPlayer).EntityID,
                                            new Networking.selection.targetinformation.TargetInformation[]{
                                                new Networking.selection.targetinformation.EntityListTargetInformation() {
                                                    ValidTargets = knights.Select(a => a.EntityID).ToArray(),
                                                    NumberToSelect = currFoots,
                                                    MinimumToSelect = currFoots,
                                                    Forced = true,
                                                    TargetPrompt = new LocalizableTextVariables("IronCanis.abilities.WesterosAbilities.CrowKillersAbility2")
                                                }
                                            } } },
                                        Match,
                                        false,
                                        true,
                                        true)
                                        .WithPrompt("IronCanis.abilities.WesterosAbilities.CrowKillersAbility2")
                                        .WithContext(targetPlayer)
                                    );
                        yield return new SelectionAction(targetPlayer, replaceAction, "IronCanis.abilities.WesterosAbilities.OpponentCrowKillersAbility2", Match);

                        // Rebuilt after the replacement selection is yielded, so that if the
                        // caller runs that action before resuming, Knights just turned into
                        // Footmen are not offered for discard.
                        knights = playmat.GetWarPiecesInPlay(house).Where(piece => piece.IronType() == IronTypes.Knight).ToList();

                        // The Context overload of KillActs is the callback here; it reads the
                        // Knights the player picked from the context and discards them.
                        Action killAction = 
                            new AnonymousAction(KillActs, Match)
                                .Targeting((TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses>)new SelectTargetsFrom(new Dictionary<Canis.utils.ids.EntityID, Networking.selection.targetinformation.TargetInformation[]>(){
                                        {((Entity)targetPlayer).EntityID,
                                            new Networking.selection.targetinformation.TargetInformation[]{
                                                new Networking.selection.targetinformation.EntityListTargetInformation() {
                                                    ValidTargets = knights.Select(a => a.EntityID).ToArray(),
                                                    NumberToSelect = numKnightsMustDie,
                                                    MinimumToSelect = numKnightsMustDie,
                                                    Forced = true,
                                                    TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.DestroyUnits.ChooseUnits")
                                                }
                                            } } },
                                        Match,
                                        false,
                                        true,
                                        true)
                                        .WithPrompt("IronCanis.match.actions.DestroyUnits.ChooseUnits")
                                        .WithContext(targetPlayer)
                                    );
                        yield return new SelectionAction(targetPlayer, killAction, "IronCanis.match.actions.DestroyUnits.ChooseUnits", Match); 
                    }
                }
            }
        }

        /// <summary>
        /// For each Knight in input order, first pans the camera to its node and then discards it.
        /// </summary>
        private IEnumerable<Action> KillActs(IEnumerable<Entity> knights) {
            foreach (var knight in knights) {
                var node = knight.Parent.Index();
                yield return new EffectPlayed() {
                    EffectMessage = new PanToLocationEffect() { Node = node }
                }.Send(Match, true, false);
                yield return new DiscardPiece(Match).Targeting(knight);
            }
        }

        /// <summary>
        /// Yields nothing unless the context holds an entity-ID response whose first target
        /// response is an entity list. Each listed ID is resolved through Match.Entities, and the
        /// resulting entities go to the list overload.
        /// </summary>
        private IEnumerable<Action> KillActs(Context context) {
            var response = context.GetTarget<Networking.selection.messages.outgoing.EntityIDTargetResponses>();
            if (response != null && response.entityID != null) {
                if (response.targetResponses.FirstOrDefault() is Networking.selection.targetresponse.EntityListTargetResponse tr) {
                    var entities = tr.EntityList.Select(a => Match.Entities[a]).ToArray();
                    if (entities != null) {
                        foreach (var act in KillActs(entities)) {
                            yield return act;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The ability has no cost to pay.
        /// </summary>
        public override CostAction Cost(Canis.Match match, Canis.context.Context context) {
            return new NoCostAction(match);
        }
    }
}
