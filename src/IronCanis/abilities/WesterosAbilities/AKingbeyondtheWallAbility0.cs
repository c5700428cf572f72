/*
 * Three no-cost ability definitions, each repositioning the player given as the context target on
 * the Fiefdom, IronThrone and KingsCourt tracks through ChangePositionOnTrack actions. Ability0
 * lets that player pick one of the three tracks and moves them to position 0 on it. Ability1 moves
 * them to position playerCount - 1 on all three tracks. Ability2 lets them pick Fiefdom or
 * KingsCourt and moves them to playerCount - 1 there. The choices are wrapped in a SelectionAction
 * whose target picker shows one localized label per option, with a separate text key passed for
 * opponents, and each class keeps its own static AbilityID that GetAbilityID returns.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System;
    using Canis.entities;
    using System.Collections.Generic;
    using Canis;
    using IronCanis.match;
    using Canis.utils.ids;
    using Canis.actions;
    using Canis.context;
    using Canis.context.targetpickers;
    using Canis.utils.localization;
    using IronCanis.match.actions;
    using IronCanis.match.entities;

    /**
     * A King beyond the Wall
     */
    public class AKingBeyondtheWallAbility0 : IronAbilityDefinition
    {
      /// <summary>
      /// Returns the per-class static ID, so every instance of this ability reports the same value.
      /// </summary>
      public override AbilityID GetAbilityID()
      {
        return AbilityID;
      }

      public AKingBeyondtheWallAbility0(Canis.Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {}
      public AKingBeyondtheWallAbility0(Canis.messages.SerializedEntity se, Canis.Match m, Canis.entities.Entity parent) : base(se, m, parent) {}


      public static AbilityID AbilityID = new AbilityID();
      public static string AbilityName = "AKingBeyondtheWallAbility0";

      public override IEnumerable<Canis.actions.Action> GetInternalActions(Canis.Match match, Canis.context.Context context)
      {
        // The context target is cast to IronPlayer, so a target of any other type makes the cast
        // throw InvalidCastException.
        IronPlayer player = (IronPlayer) context.Target;

        // The player picks one of three moves to position 0. The labels given to
        // SelectedCustomChoice are in the same order as the actions in CustomChoiceActions
        // (Fiefdom, IronThrone, KingsCourt), so keep both lists aligned when changing either. The
        // second string key is passed separately for opponents.
        yield return new SelectionAction(player,
          new CustomChoiceActions(Match, 
              new ChangePositionOnTrack(player, IronCanis.data.Tracks.Fiefdom, 0, Match, this.Parent.Parent),
              new ChangePositionOnTrack(player, IronCanis.data.Tracks.IronThrone, 0, Match, this.Parent.Parent),
              new ChangePositionOnTrack(player, IronCanis.data.Tracks.KingsCourt, 0, Match, this.Parent.Parent)
              ).Targeting(
            new SelectedCustomChoice(Match, new LocalizableText("AKingBeyondtheWallAbility0.Fiefdom"), new LocalizableText("AKingBeyondtheWallAbility0.IronThrone"), new LocalizableText("AKingBeyondtheWallAbility0.KingsCourt")).WithPrompt("IronCanis.abilities.WesterosAbilities.AKingBeyondtheWallAbility0").WithKind("CustomChoicePick")).WithContext(player),
          "IronCanis.abilities.WesterosAbilities.OpponentAKingBeyondtheWallAbility0", Match);
      }


      /// <summary>
      /// Playing this ability costs nothing.
      /// </summary>
      public override CostAction Cost(Canis.Match match, Canis.context.Context context)
      {
          return new NoCostAction(match);
      }

    }

     /**
     * A King beyond the Wall
     */
    public class AKingBeyondtheWallAbility1 : IronAbilityDefinition
    {
      public override AbilityID GetAbilityID()
      {
        return AbilityID;
      }

      public AKingBeyondtheWallAbility1(Canis.Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {}
      public AKingBeyondtheWallAbility1(Canis.messages.SerializedEntity se, Canis.Match m, Canis.entities.Entity parent) : base(se, m, parent) {}


      public static AbilityID AbilityID = new AbilityID();
      public static string AbilityName = "AKingBeyondtheWallAbility1";

      public override IEnumerable<Canis.actions.Action> GetInternalActions(Canis.Match match, Canis.context.Context context)
      {
        IronPlayer player = (IronPlayer) context.Target;
        // With 6 players the count is 6, so the player goes to position 5, which is the highest
        // index if positions are numbered from 0 up. The count is read through the Match property
        // rather than the match parameter.
        int playerCount = ((IronMatch) Match).TurnOrderedPlayers.Count;
        // Three separate moves are yielded in the order Fiefdom, KingsCourt, IronThrone, each to
        // the same position.
        yield return new ChangePositionOnTrack(player, IronCanis.data.Tracks.Fiefdom, playerCount - 1, Match, this.Parent.Parent);

        yield return new ChangePositionOnTrack(player, IronCanis.data.Tracks.KingsCourt, playerCount - 1, Match, this.Parent.Parent);

        yield return new ChangePositionOnTrack(player, IronCanis.data.Tracks.IronThrone, playerCount - 1, Match, this.Parent.Parent);
      }

      public override CostAction Cost(Canis.Match match, Canis.context.Context context)
      {
          return new NoCostAction(match);
      }

    }

     /**
     * A King beyond the Wall
     */
    public class AKingBeyondtheWallAbility2 : IronAbilityDefinition
    {
      public override AbilityID GetAbilityID()
      {
        return AbilityID;
      }

      public AKingBeyondtheWallAbility2(Canis.Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {}
      public AKingBeyondtheWallAbility2(Canis.messages.SerializedEntity se, Canis.Match m, Canis.entities.Entity parent) : base(se, m, parent) {}


      public static AbilityID AbilityID = new AbilityID();
      public static string AbilityName = "AKingBeyondtheWallAbility2";

      public override IEnumerable<Canis.actions.Action> GetInternalActions(Canis.Match match, Canis.context.Context context)
      {
        IronPlayer player = (IronPlayer) context.Target;
        int playerCount = ((IronMatch) Match).TurnOrderedPlayers.Count;

        // Same pattern as Ability0, but with two options that both move to playerCount - 1. The
        // labels again follow the action order, Fiefdom then KingsCourt.
        yield return new SelectionAction(player,
          new CustomChoiceActions(Match, 
              new ChangePositionOnTrack(player, IronCanis.data.Tracks.Fiefdom, playerCount - 1, Match, this.Parent.Parent),
              new ChangePositionOnTrack(player, IronCanis.data.Tracks.KingsCourt, playerCount - 1, Match, this.Parent.Parent)
              ).Targeting(
            new SelectedCustomChoice(Match, new LocalizableText("AKingBeyondtheWallAbility2.Fiefdom"), new LocalizableText("AKingBeyondtheWallAbility2.KingsCourt")).WithPrompt("IronCanis.abilities.WesterosAbilities.AKingBeyondtheWallAbility2").WithKind("CustomChoicePick")).WithContext(player),
          "IronCanis.abilities.WesterosAbilities.OpponentAKingBeyondtheWallAbility2", Match);
      }


      public override CostAction Cost(Canis.Match match, Canis.context.Context context)
      {
          return new NoCostAction(match);
      }

    }
}
