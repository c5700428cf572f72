/*
 * Defines five resolution abilities, and each of them declares NoCostAction as its cost. The two
 * SkinchangerScout variants remove power tokens from the IronPlayer passed as context.Target. The
 * TheHordeDescends variants either run a muster selection over that player's eligible locations or
 * destroy units. The last variant destroys units of every player listed as a simultaneous loser on
 * the playmat. The muster path, and each per-player destruction, is preceded by a camera-centering
 * effect on the affected house.
 */
using Canis;
using Canis.actions;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.json.events;
using Canis.messages;
using Canis.messages.effect;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Action = Canis.actions.Action;
using Context = Canis.context.Context;

namespace IronCanis.abilities.WesterosAbilities {
  /// <summary>
  /// Removes every power token in the target's pool. With 3 tokens it yields one RemovePowerToken
  /// for 3; with none it yields nothing.
  /// </summary>
  public class SkinchangerScoutAbility1 : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "SkinchangerScoutAbility1";
    public override AbilityID GetAbilityID() => AbilityID;

    public SkinchangerScoutAbility1(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public SkinchangerScoutAbility1(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      // context.Target must be an IronPlayer, or this cast throws.
      var player = (IronPlayer)context.Target;
      int numPowers = player.PowerPool.Children.Count;
      if (numPowers > 0) yield return new RemovePowerToken(Match, numPowers).Targeting(player);

    }

    public override CostAction Cost(Match match, Context context) => new NoCostAction(match);
  }

  /// <summary>
  /// Unlike the first variant, this yields a removal of 2 without checking how many tokens the
  /// target holds.
  /// </summary>
  public class SkinchangerScoutAbility2 : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "SkinchangerScoutAbility2";
    public override AbilityID GetAbilityID() => AbilityID;

    public SkinchangerScoutAbility2(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public SkinchangerScoutAbility2(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      var player = (IronPlayer)context.Target;
      yield return new RemovePowerToken(Match, 2).Targeting(player);
    }

    public override CostAction Cost(Match match, Context context) => new NoCostAction(match);
  }

  public class TheHordeDescendsAbility0 : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "TheHordeDescendsAbility0";
    public override AbilityID GetAbilityID() => AbilityID;

    public TheHordeDescendsAbility0(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public TheHordeDescendsAbility0(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      IronPlayer player = (IronPlayer)context.Target;
      // The eligible locations are copied to a list once, so the emptiness check and the stored
      // IDs come from the same snapshot.
      List<Entity> finalSelections = player.GetLocationsToMuster(false).ToList();
      // With no eligible locations nothing is yielded: no camera effect, no stored selection and
      // no muster prompt.
      if (finalSelections.Any()) {
        FamilyHouses house = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
        yield return new EffectPlayed() { EffectMessage = new GeneralCenterCameraEffect() { house = house } }.Send(Match);
        // The locations' EntityIDs are written to the player's FiniteSelectionOfEntities and
        // yielded ahead of the MusterAll SelectionAction.
        yield return new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, finalSelections.Select(a => a.EntityID).ToList(), Match).Targeting(player);
        MusterAll innerAction = new MusterAll(Match, player, "MusterAll");
        yield return new SelectionAction(player, innerAction, "IronCanis.abilities.WildlingAbilities.OpponentTheHordeDescendsAbility0", Match);
      }
    }
    public override CostAction Cost(Match match, Context context) => new NoCostAction(match);
  }

  /// <summary>
  /// Yields a single DestroyUnits action for 2 units of the target player, with no camera effect.
  /// </summary>
  public class TheHordeDescendsAbility1 : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "TheHordeDescendsAbility1";
    public override AbilityID GetAbilityID() => AbilityID;
    public TheHordeDescendsAbility1(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public TheHordeDescendsAbility1(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      IronPlayer player = (IronPlayer)context.Target;
      yield return new DestroyUnits(Match, 2, player);
    }

    public override CostAction Cost(Match match, Context context) => new NoCostAction(match);
  }

  public class TheHordeDescendsAbility2 : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "TheHordeDescendsAbility2";
    public override AbilityID GetAbilityID() => AbilityID;

    public TheHordeDescendsAbility2(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public TheHordeDescendsAbility2(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      // Losers come from the playmat's SimultaneousWildlingLosers list, which is empty when the
      // attribute is absent, so then nothing is yielded. They are ordered by IronThroneSpot
      // ascending, with a missing spot counting as 0. OrderBy is stable, so ties keep list order.
      // For example, spots 3, 1, 2 are handled as 1, 2, 3.
      IOrderedEnumerable<IronPlayer> simultaneousLosers = ((IronPlaymat)Match.Playmat).GetAttributeValue(IronAttributes.SimultaneousWildlingLosers, new List<AccountID>()).Select(a => (IronPlayer)Match.GetPlayerEntity(a)).OrderBy(a => a.GetAttributeValue(IronAttributes.IronThroneSpot, 0));
      foreach (IronPlayer simLoser in simultaneousLosers) {
        FamilyHouses house = simLoser.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
        // Each loser's camera effect is followed at once by that loser's DestroyUnits for 1 unit,
        // passing false as the extra flag. Effects and destructions therefore alternate player by
        // player.
        yield return new EffectPlayed() { EffectMessage = new GeneralCenterCameraEffect() { house = house } }.Send(Match);
        yield return new DestroyUnits(Match, 1, simLoser, false);
      }
    }

    public override CostAction Cost(Match match, Context context) => new NoCostAction(match);
  }

}
