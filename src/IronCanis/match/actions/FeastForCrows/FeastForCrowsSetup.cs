/*
 * Starts a Feast For Crows match by letting every player choose initial objectives at the same
 * time, then builds the shared objective deck. For each player, a picker over
 * GetAFFCInitialSelection feeds a MoveStepTwoTargetTo into that player's ObjectivesHand. The
 * resulting enumerators are only collected here. They are driven together by SimultaneousAction
 * after TurnOnSelections has opened the selections with per-player waiting text. Afterwards the
 * ObjectivesConfirmed event fires, every card in each player's ScoredObjectives moves to the
 * objective deck, and the deck is shuffled.
 */
using gamelib.IronCanis.match.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.utils.localization;
using IronCanis.match.targetpickers;
using System.Linq;
using Canis.actions;
using Canis.messages.effect;
using Canis.json.events;
using Canis.utils.ids;
using System.Collections.Generic;
using Canis.events;
using Networking.selection.messages.outgoing;

namespace IronCanis.match.actions.FeastForCrows
{
    public class FeastForCrowsSetup : Action
    {

        public FeastForCrowsSetup(Match m) : base(m){}

        public override System.Collections.Generic.IEnumerable<Action> execute()
        {
            IronMatch im = (IronMatch) Match;
            IronPlaymat ip = (IronPlaymat) Match.Playmat;

            System.Collections.Generic.List<System.Collections.Generic.IEnumerator<Action>> actions = new System.Collections.Generic.List<System.Collections.Generic.IEnumerator<Action>>();

            // Maps each account to a localized message with the player's name filled into
            // [player]; Add throws if two players share an AccountID.
            var responses = new System.Collections.Generic.Dictionary<AccountID, LocalizableTextVariables>();

            foreach (IronPlayer player in im.TurnOrderedPlayers) {

                var variables = new TextVariables().WithObject("[player]", (player as ObjectAttributes).GetAttribute<LocalizableText>(TCAttributes.Name).Value);
                var resp = new LocalizableTextVariables("IronCanis.match.actions.FeastForCrows.OpponentFeastForCrowsSetup", variables);
                responses.Add(player.AccountID, resp);

                TargetPicker<EntityIDTargetResponses> picker = new SelectTargetsFrom(player.GetAFFCInitialSelection(), Match, false, true, ignoreFirst:true)
                                                            .WithPrompt("IronCanis.match.actions.FeastForCrows.FeastForCrowsSetup");

                picker = (TargetPicker<EntityIDTargetResponses>) picker.WithKind("AFFCInitialSelection").WithContext(player);

                Action actionToRun = new MoveStepTwoTargetTo(Match, player.ObjectivesHand, turnOffSelection:true, player:player)
                                                            .Targeting(picker);

                // The enumerator is not advanced here, so no player's selection runs until
                // SimultaneousAction drives it.
                actions.Add(actionToRun.GetEnumerator());
            }
            
            yield return new TurnOnSelections("IronCanis.match.actions.FeastForCrows.OpponentFeastForCrowsSetup", Match, im.TurnOrderedPlayers, responses);
            yield return new Canis.actions.SimultaneousAction(actions, Match);

            // Letting the AI know that objectives have been set. Used for AI, mostly.
            yield return new Event("ObjectivesConfirmed").Fire(Match);

            // Move objectives to obj deck
            foreach (IronPlayer p in im.TurnOrderedPlayers){
                // The children are copied to a list first because each Move changes
                // ScoredObjectives.Children while the loop walks it.
                System.Collections.Generic.List<Entity> scoredCards = p.ScoredObjectives.Children.ToList();
                foreach(Entity c in scoredCards){
                    yield return new Canis.actions.Move(ip.ObjectiveDeck, Match).Targeting(c);
                }
            }

            // Shuffle objective deck
            yield return ip.ObjectiveDeck.Shuffle();            
        }

    }
}
