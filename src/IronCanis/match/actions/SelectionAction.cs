using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.events;
using Canis.utils.ids;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Utils;

namespace IronCanis.match.actions {
  /// <summary>
  /// Runs an action as a player's selection and turns the selection UI on before it and off after
  /// it. A vassal's selection is made by its superior.
  /// </summary>
  public class SelectionAction : Action {
    private readonly IronPlayer player;
    private readonly Action action;
    private readonly string loc;
    
    public SelectionAction(IronPlayer player, Action action, string loc, Match m): base(m) {
      this.player = player;
      this.action = action;
      this.loc = loc;
    }

    public override IEnumerable<Action> execute() {
      IronPlayer finalDecisionMaker = player;
      // Some effects will allow the players to make a choice for one of their vassals instead of themselves.
      if (finalDecisionMaker.IsVassal()) {
        // The superior comes from the vassal's IsVassalTo attribute.
        AccountID superiorPlayer = finalDecisionMaker.GetAttributeValue(IronAttributes.IsVassalTo, AccountID.Empty);
        // The vassal's superior makes the decisions.
        finalDecisionMaker = (IronPlayer)this.Match.GetPlayerEntity(superiorPlayer);


        // Mark the superior as selecting for our vassal's account ID.
        yield return ActionDecorators.Targeting(new ChangeAttribute<AccountID>(IronAttributes.SelectingForVassal, player.AccountID, Match), finalDecisionMaker);
      }


      yield return SelectionUpdater.MakesSelection(finalDecisionMaker, loc, Match);
      // The action's context target is the decision maker, not the original player. Actions run
      // for a vassal can use SelectingForVassal to find the vassal's account.
      yield return action.WithContext(finalDecisionMaker);
      yield return SelectionUpdater.SelectionFinished(finalDecisionMaker, Match);
      // After we're done, if we had a vassal finish their selection, turn off the flag we set to that vassal, that turn our vassal participation is done.
      // Undos will just repeat this
      if (finalDecisionMaker.GetAttributeValue(IronAttributes.SelectingForVassal, AccountID.Empty) != AccountID.Empty) {
        yield return ActionDecorators.Targeting(new ChangeAttribute<AccountID>(IronAttributes.SelectingForVassal, AccountID.Empty, Match), finalDecisionMaker);
      }
    }
  }
  
  /// <summary>
  /// A helper class for toggling the selection UI before and after player selections.
  /// </summary>
  public static class SelectionUpdater {
    /// <summary>
    /// Only the selecting player gets a localization, with [player] set to their Name attribute.
    /// str serves as both the selection ID and the text key.
    /// </summary>
    public static TurnOnSelections MakesSelection(this IronPlayer player, string str, Match match) {
      TextVariables textVars = new TextVariables().WithObject("[player]",
        player.GetAttribute(TCAttributes.Name).Value);
      LocalizableTextVariables loc = new LocalizableTextVariables(str, textVars);
      Dictionary<AccountID, LocalizableTextVariables> localizations = new Dictionary<AccountID, LocalizableTextVariables> {
        {player.AccountID, loc}
      };

      return new TurnOnSelections(str, match, Utils.ListUtil.Only(player), localizations);
    }

    /// <summary>
    /// Same as the overload above, but also fills [area] when an area is given. A null area leaves
    /// [area] unset.
    /// </summary>
    public static TurnOnSelections MakesSelection(this IronPlayer player, string str, Entity area, Match match) {
      TextVariables textVars = new TextVariables().WithObject("[player]",
        player.GetAttribute(TCAttributes.Name).Value);
      if (area != null) {
        textVars.WithObject("[area]",
                            area.GetAttribute(TCAttributes.Name).Value);
      }
      LocalizableTextVariables loc = new LocalizableTextVariables(str, textVars);
      Dictionary<AccountID, LocalizableTextVariables> localizations = new Dictionary<AccountID, LocalizableTextVariables> {
        { player.AccountID, loc }
      };

      return new TurnOnSelections(str, match, ListUtil.Only(player), localizations);
    }

    /// <summary>
    /// Turns the selection UI off for this player only.
    /// </summary>
    public static TurnOffSelections SelectionFinished(this IronPlayer player, Match match) {
      return new TurnOffSelections(ListUtil.Only(player), match);
    }
  }
}
