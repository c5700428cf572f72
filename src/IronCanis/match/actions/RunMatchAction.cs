/*
 * Runs a whole match as one action. It first yields the setup steps, then plays rounds through the
 * Westeros, planning and action phases until the playmat's GameOver flag is set, and then settles
 * results and achievements. isResume chooses between saving the initial state and firing
 * GameStarted, or firing GameResumedStart instead. The max-rounds attribute, the HUD and the
 * FeastForCrows setup run in both cases. The playmat's OnTurn attribute is the round counter
 * shared with the phases. GameOver is checked between phases, so a phase that ends the game cuts
 * the rest of the round short.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.events;
using Canis.json.events;
using Canis.messages;
using Canis.messages.effect;
using Canis.utils.ids;
using Google.Protobuf;
using IronCanis.achievements;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions.FeastForCrows;
using IronCanis.match.entities;
using IronCanis.networking.messages;
using IronCanis.networking.messages.effect;
using Logging;

namespace IronCanis.match.actions {
  public class RunMatchAction : Action {
    /// <summary>
    /// When true, the start-only steps are skipped: hidden elements, the initial-state save,
    /// GameStarted and the introduction effect.
    /// </summary>
    private readonly bool isResume;

    public RunMatchAction(IronMatch match, bool isResume = false) : base(match) {
      this.isResume = isResume;
    }

    public override IEnumerable<Action> execute() {
      IronMatch      im        = (IronMatch)this.Match;
      IronPlaymat    ip        = (IronPlaymat)im.Playmat;
      IronMatchInitData imit   = (IronMatchInitData)im.matchInitData;

      // The scenario action runs with the playmat as its context, before max rounds or any start
      // event.
      if (im.ScenarioAction != null) {
        yield return im.ScenarioAction.WithContext(im.Playmat);
      }

      yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.MaxRounds, imit.GetMaxRounds(), this.Match), ip);

      if (!isResume && imit.StartingHiddenElements.Any()) {
        yield return new HideVisualElements(imit.StartingHiddenElements, im);
      }

      if (!isResume) {
        // The snapshot is taken and saved before GameStarted fires, so the stored initial state
        // holds the board as it was before any start handlers ran.
        SerializeGameState   serialize = new SerializeGameState(im.Playmat, im.TurnOrderedPlayers.Select(player => player.AccountID), this.Match);
        SerializedGameState  state     = serialize.GetState();
        Match.SaveInitialState(im.ActiveAccountID, state, im.TurnOrderedPlayers.Select(player => player.GetPlayerInfoSaveData()).ToList());
        
        yield return new Event("GameStarted").Fire(Match);
        
        if (!Match.IsTutorial && !Match.IsCampaign) {
          yield return ActionDecorators.Send(new EffectPlayed {
              EffectMessage = new MatchIntroductionEffect()
          }, Match, true, false);

        }
      } else {
        yield return new Event("GameResumedStart").Fire(Match);
      }
      
      yield return ActionDecorators.Send(new EffectPlayed {
        EffectMessage = new SetHudVisibilityEffect { Visible = true }
      }, this.Match, true, false);

      if (imit.FeastForCrows) {
        yield return new FeastForCrowsSetup(Match);
      }

      while (!GameOver()) {
        // The round is re-read from OnTurn on every pass and falls back to -1 if the attribute is
        // absent.
        int round = ip.GetAttributeValue(TCAttributes.OnTurn, -1);

        yield return new Event("Turn_" + round).Fire(Match);

        // Game log actions for the new round are yielded before any phase, after the Turn_N event.
        IEnumerable<Action> gameLogActions = im.gameLogManager.NextRound(round);
        foreach (var action in gameLogActions) {
          yield return action;
        }

        if (GameOver()) break;

        // westeros phase
        if (round != 1) {
          // Round 1 skips the Westeros phase, so the first round starts at planning.
          yield return new WesterosPhase(Match);
        }
        if (!GameOver()) {
          yield return new PlanningPhase(Match);
        }
        if (!GameOver()) {
          yield return new ActionPhase(Match);
        }
        // FeastForCrows scoring and supply run whether or not an earlier phase ended the game.
        if (imit.FeastForCrows) {
          yield return new FeastForCrowsScoringAndSupply(Match);
        }
        if (!GameOver()) {
          // The counter advances only while the game continues, so OnTurn keeps the last round
          // played. For example, after round 3 it becomes 4.
          yield return ActionDecorators.Targeting(new ModifyAttribute(TCAttributes.OnTurn, 1, Match), Match.Playmat);
          yield return new FilterOutOrders(Match, new List<ArchetypeID>());
        }
        
      }

      // Selections that were staged by TurnOffSelections are committed together by account ID,
      // cast to int.
      IReadOnlyList<PlayerEntity> pendingSelections = im.AsmodeeMatch?.GetPendingSelectionsStaged();
      if (pendingSelections != null && pendingSelections.Any()) {
        im.AsmodeeMatch?.CommitStagedSelections(pendingSelections.Select(a => (int)a.AccountID._ID).ToList());
      }

      // The winner is the account that heads the ordered results.
      IronPlayer winner = (IronPlayer)im.GetPlayerEntity(im.GetOrderedPlayerResults().First().accountID);
      int finalRound = ip.GetAttributeValue(TCAttributes.OnTurn, -1);
      // Win triggers count only in skirmish or live matches, and they get the round the game ended
      // on.
      if (im.IsSkirmish || im.IsLive) {
        winner.achievements.updateWinTriggers(finalRound);
      }
      foreach (var player in im.TurnOrderedPlayers) {
        if (player != winner) {
          // Every player except the winner has this achievement's count reset to 0.
          player.achievements.setCount(IronAchievements.WHAT_IS_DEAD_MAY_NEVER_DIE,0);
        }
      }
      if (im.Playmat.GetAttributeValue(IronAttributes.CompletedScenarioTasks, false) && !winner.IsAI) {
        // GameWin fires only when the scenario tasks are done and the winner is human.
        yield return new Event("GameWin").Fire(im);
      }

      yield return Match.GetGameResults();

      // Completed achievements are sent to each human player who has any, in Iron Throne order.
      foreach (var player in im.IronThroneOrder()) {
        List<IronAchievements> achievements = player.achievements.CompletedAchievements();
        if (!player.IsAI && achievements.Any()) {
          yield return ActionDecorators.Send(new EffectPlayed {
            EffectMessage = new AchievementsCompletedEffect {
              accountID = player.AccountID, completedAchievements = achievements
            }
          }, this.Match, true, false);
        }
      }

      // Delete game after we've notified everyone
      if (im.PVEStoringGame()) {
        // The saved game is deleted only after the results and achievement effects have been
        // yielded.
        im.DeleteGameState();
      }
    }

    /// <summary>
    /// Reads the playmat's GameOver flag and treats an unset flag as false.
    /// </summary>
    private bool GameOver() {
      IronPlaymat   ip = (IronPlaymat)this.Match.Playmat;
      return ip.GetAttributeValue(IronAttributes.GameOver, false);
    }
  }
}
