/*
 * Runs the scoring and supply step of Feast For Crows in stages. Supply is updated and reconciled
 * first. Each player's public objective is then scored automatically, and players whose public
 * objective could not be scored are notified. Next, each player picks a private objective to
 * score, and then refills private objectives from the objective deck. The stages run one after
 * another in the order written, and each one walks players in IronThroneOrder. Last, the match is
 * flagged over if any score has reached MaxScore.
 */
using gamelib.IronCanis.match.actions;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using IronCanis.networking.messages.effect;
using Canis;
using Canis.attributes;
using Canis.entities;
using System.Linq;
using Canis.actions;
using Canis.messages.effect;
using Canis.json.events;
using Networking.selection.messages.outgoing;

namespace IronCanis.match.actions.FeastForCrows
{
    public class FeastForCrowsScoringAndSupply : Action
    {

        public FeastForCrowsScoringAndSupply(Match m) : base(m){}

        public override System.Collections.Generic.IEnumerable<Action> execute()
        {
            IronMatch im = (IronMatch) Match;
            IronPlaymat ip = (IronPlaymat) Match.Playmat;

            yield return new SimultaneousSupplyAndReconcile(Match, updateSupplies:true);

            // Collects players whose public objective was found but could not be scored; players
            // with no public objective are never added.
            var failedToScorePlayers = new System.Collections.Generic.List<IronPlayer>(im.TurnOrderedPlayers.Count);

            foreach (IronPlayer player in im.IronThroneOrder())
            {
                // Only the first card whose frame is PublicObjective is scored; a card without a
                // CardFrame reads as House and is skipped.
                Entity objective = player.ObjectivesHand.Children.FirstOrDefault(child => (child as ObjectAttributes)
                                                                                                    .GetAttributeValue<CardFrames>(IronAttributes.CardFrame, CardFrames.House) == CardFrames.PublicObjective);
                if (objective != null){
                    var scoringAction = new RunScoringActionOnObjective(Match, directTarget:true);
                    yield return scoringAction.Targeting(objective);
                    // Succeeded is read after the yield, so this relies on the yielded action
                    // having run before this iterator resumes; it is false when no scoring ability
                    // exists or its cost cannot be paid.
                    if(!scoringAction.Succeeded){
                        failedToScorePlayers.Add(player);
                    }
                }
            }

            foreach(IronPlayer p in failedToScorePlayers){
                yield return new EffectPlayed(){ EffectMessage = new NoObjectivesScoredEffect() }.SendTo(Match, p, true, false);
            }

            foreach (IronPlayer player in im.IronThroneOrder())
            {
                // Builds the list of private choices: public objectives are excluded, and a card
                // stays only if its first child frame holds an ObjectiveScoreAction ability whose
                // cost can be paid with this action's context, the same test
                // RunScoringActionOnObjective applies before running.
                System.Collections.Generic.List<Entity> cards = player.ObjectivesHand.Children.Where(card => {

                        if((card as ObjectAttributes).GetAttribute<CardFrames?>(IronAttributes.CardFrame).Value == CardFrames.PublicObjective){
                            return false;
                        }
                        IronObjectiveAbilityDefinition ioad = null;
                        Entity frame = card.Children.First();
                        if(frame != null && frame.Children.Any()){
                            Entity definition = frame.Children.Find(ab => {
                                            return (ab as ObjectAttributes)
                                                                        .GetAttributeValue<HouseCardAbilities>(IronAttributes.HouseAbilityType, HouseCardAbilities.None) == HouseCardAbilities.ObjectiveScoreAction;
                                        });
                            if (definition != null){
                                ioad = (IronObjectiveAbilityDefinition) definition;
                            }
                        }

                        return ioad != null && ioad.Cost(Match, this.context).CanBePaid(context);
                    }).ToList();

                    (string, System.Collections.Generic.Dictionary<Canis.utils.ids.EntityID, Networking.selection.targetinformation.TargetInformation[]>) tuple = player.GetAFFCScoringSelection(cards);

                    // GetAFFCScoringSelection supplies both the prompt text and the per-player
                    // target information for the picker.
                    string text = tuple.Item1;
                    var selectionPlayers = tuple.Item2;

                    // Without directTarget, RunScoringActionOnObjective reads the chosen card from
                    // this picker's selection response and does nothing when no card is chosen.
                    TargetPicker<EntityIDTargetResponses> picker = new SelectTargetsFrom(selectionPlayers, Match, false, false, ignoreFirst:true).WithPrompt(text).WithKind("ChooseObjectiveToScore");
                    picker = (TargetPicker<EntityIDTargetResponses>) picker.WithContext(player);

                    // Send the toggle visibility message
                    yield return new ToggleObjectivesButton(Match, player, false);

                    // Send the UI to the player to choose an objective to score
                    yield return new SelectionAction(player, 
                                    new RunScoringActionOnObjective(Match).Targeting(picker), 
                                    "IronCanis.match.actions.FeastForCrows.OpponentChoosePrivateObjectiveToScore",
                                    Match);

                    // Send the toggle visibility message
                    yield return new ToggleObjectivesButton(Match, player, true);
            }

            foreach (IronPlayer player in im.IronThroneOrder()){
                Entity nextDeckObjective;
                // The first deck card is re-read on each pass because the Move takes it out of the
                // deck; drawing stops once the hand holds three private objectives or the deck is
                // empty. For example, a hand with one private objective draws two cards if the
                // deck has them. Cards without a CardFrame read as Wildling and are not counted.
                while ((nextDeckObjective = ip.ObjectiveDeck.Children.FirstOrDefault()) != null){

                    if (player.ObjectivesHand.Children.Count(a => (a as ObjectAttributes)
                                                                                .GetAttributeValue<CardFrames>(IronAttributes.CardFrame, CardFrames.Wildling) == CardFrames.PrivateObjective) >= 3){break;}

                    // Send the toggle visibility message
                    yield return new ToggleObjectivesButton(Match, player, false);

                    // Each single draw is wrapped in its own DrawNewObjectiveCard sequence,
                    // started and stopped for this player.
                    SequenceHelper sh = new SequenceHelper("DrawNewObjectiveCard", Match);
                    yield return sh.Start(player);

                    yield return new Move(player.ObjectivesHand, Match, -1).Targeting(nextDeckObjective);
                    
                    yield return sh.Stop(player);

                    // Send the toggle visibility message
                    yield return new ToggleObjectivesButton(Match, player, true);
                }
            }

            // Players without a Score attribute count as 0; one player at or above MaxScore is
            // enough to set GameOver and its reason, both on the playmat.
            if (im.TurnOrderedPlayers.Where(player => (player as ObjectAttributes).GetAttributeValue<int>(IronAttributes.Score, 0) >= im.MaxScore).Any()){
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(ip);
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "match_completed_AFFC_max_score", Match).Targeting(Match.Playmat);
            }
        }

    }
}
