/*
 * Runs one round's action phase as an iterator that yields engine actions in a fixed order. It
 * starts with an animation pause and a phase change, then resolves raids, then marches, then
 * consolidation, then cleanup, and sets ActionSubPhase before each stage. Raids and marches are
 * handed out in Iron Throne track order. After each yielded action the loops re-query playmat
 * state, so they rely on those actions being applied before the enumerator resumes. A game over
 * found after marching skips consolidation and cleanup. A game over is also set at cleanup when
 * the round counter reaches the configured maximum.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.targetinformation;
using Utils;

namespace IronCanis.match.actions
{
  public class ActionPhase : Action
  {
    public ActionPhase(Canis.Match match) : base(match) { }

    /// <summary>
    /// Each stage is bracketed by a ChangeAttribute on ActionSubPhase, so anything reading that
    /// attribute sees the current stage. The Action_ and PostActionPhase_ events frame the whole
    /// phase.
    /// </summary>
    public override IEnumerable<Action> execute( )
    {
      var im = (IronMatch)Match;
      var imit = (IronMatchInitData)Match.matchInitData;
      var ip = (IronPlaymat)Match.Playmat;
      // FromSeconds turns 2 into 2000 ms, and that pause is only added in live games.
      yield return AddTimeForAnimations.FromSeconds(2, Match);

      var phaseSequence = new SequenceHelper("PhaseChange", Match);
      yield return phaseSequence.Start();
      yield return new ChangeAttribute<int?>(IronAttributes.Phase, (int)IronPhases.Action, Match).Target(ip);
      yield return phaseSequence.Stop();

      // With OnTurn at 3, the event names become "Action_3" and "PostActionPhase_3". If OnTurn is
      // unset they use -1.
      var round = Match.Playmat.GetAttributeValue(TCAttributes.OnTurn, -1);
      yield return ActionDecorators.Fire(new Canis.events.Event("Action_" + round), Match);

      // Resolve Raids:
      yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, (int)ActionSubPhases.ResolveRaids, Match);
      // Each pass gives every house at most one raid choice, taken in track order, so houses
      // alternate raids across passes until GetUnPassedRaids reports none left.
      while( ip.GetUnPassedRaids() )
      {
        foreach( var house in ip.IronThroneTrack() )
        {
          var player = im.GetPlayerFromHouse(house);
          // Raid orders flagged HasPassed are left out, so a house only picks among raids it has
          // not yet resolved or passed.
          var orders = ip.GetOrdersInPlay(house, OrderTypes.Raid).Where(order =>
            !order.GetAttributeValue<bool>(IronAttributes.HasPassed));

          var targetInfos = player.GetValidTargetInfosForRaiding(orders);
          // A house whose remaining raids have no valid target gets no selection in this pass.
          if ( targetInfos.Any() )
          {
            TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses> raidPicker =
              new SelectTargetsFrom(targetInfos, Match, false, true, false).WithKind("RaidChoice")
                .WithPrompt("IronCanis.match.actions.ActionPhase.RaidChoice");
            // WithContext returns the base picker type, so the result is cast back to keep the
            // typed response picker.
            raidPicker = (TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses>)raidPicker.WithContext(player);
            Action resolveRaidAction = new ResolveRaid(im).Targeted(raidPicker);

            // The [player] variable fills the opponent-facing text shown while this player chooses
            // a raid.
            var vars = new TextVariables()
              .WithObject("[player]", player.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
            yield return new SelectionAction(player,
              resolveRaidAction,
              new LocalizableTextVariables("IronCanis.match.actions.ActionPhase.OpponentRaidChoice", vars), Match);
          }
        }
      }

      // Resolve Marches
      yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, (int)ActionSubPhases.March, Match);
      // The whole march stage repeats while any march order remains on the board, and it stops
      // early on game over.
      while( ip.OrdersOfTypeStillExist(OrderTypes.March) && !isGameOver() )
      {
        // The count is taken once per pass and used as an index into the track, so houses[i] picks
        // the i-th house in throne order.
        var maxCount = im.TurnOrderedPlayers.Count; // this section is a while loop while march orders are going strong
        for( int i = 0; i < maxCount; i++ ) // rounds
        {
          // The track is reread on every iteration, so a change to throne order during marching
          // affects which house the later indices reach.
          var houses = ip.IronThroneTrack();
          var house = houses[i];

          if( isGameOver() )
          {
            break;
          }

          var orderPlayer = im.GetPlayerFromHouse(house);
          // The vassal commander makes the selection, while the MarchResolution below is built for
          // the order's owner.
          var selectingPlayer = orderPlayer.GetVassalCommander();

          var marchedSuccessfully = true;
          // The same house keeps selecting march orders while the last resolution is not Finished.
          // It hands over to the next house once a resolution finishes or it has no march orders
          // left.
          while( marchedSuccessfully )
          {
            // The parent area of each march order is offered, so the player picks the territory to
            // march from.
            var ordersLeft = ip.GetOrdersInPlay(house, OrderTypes.March)
              .Select(a => a.Parent)
              .ToList();

            if( ordersLeft.Any() )
            {
              // The arguments 1 and 1 require exactly one area to be chosen.
              TargetPicker<Entity> targetPicker = new SelectedFrom(ordersLeft, Match, true, 1, 1, true)
                .WithPrompt("IronCanis.match.actions.ActionPhase.MarchChoice");
              targetPicker = (TargetPicker<Entity>)targetPicker.WithContext(selectingPlayer);

              // Since Vassal Selections do not show up for non controllers, we need to insert a simulted delay
              yield return SelectionUpdater.MakesSelection(
                selectingPlayer,
                "IronCanis.match.actions.ActionPhase.OpponentMarchChoice",
                match: Match);

              // A new resolution on each iteration makes Finished describe only the march just
              // selected.
              var marchRes = new MarchResolution(Match, orderPlayer);

              yield return marchRes.Targeted(targetPicker);

              // Tutorial event emitter
              yield return TutorialCampaignEventEmitter.AdjacentToNeutralForce(im);

              marchedSuccessfully = !marchRes.Finished;
            }
            else
            {
              marchedSuccessfully = false;
            }
          }
        }
      }

      // When marching ended the game, consolidation, cleanup and the closing event are skipped.
      if( isGameOver() )
      {
        yield break;
      }

      // Consolidate Power Tokens
      yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, (int)ActionSubPhases.ConsolidatePowerTokens, Match);
      yield return new ActionPhaseConsolidatePowerTokensSubState(Match);

      // Move all orders in play to order pool
      foreach( var order in ip.GetAllOrdersInPlay() )
      {
        // Each order goes back to the order pool of the player who holds its house.
        var house = order.House();
        var player = im.GetPlayerFromHouse(house);
        yield return new Move(player.OrderPool, Match).Targeted(order);
      }

      // Unroute all units
      foreach( var local in ip.Map.Children )
      {
        // Routed flags are cleared on every unit directly in a map area. Ports hold units one
        // level deeper, so their children are checked too.
        foreach( var entity in local.Children )
        {
          if( entity.GetAttributeValue<bool>(IronAttributes.Routed) )
          {
            yield return new ChangeAttribute<bool?>(IronAttributes.Routed, false, Match).Target(entity);
          }

          if( entity.GetAttributeValue<IronTypes>(IronAttributes.IronType) != IronTypes.Port ) continue;
          foreach( var child in entity.Children )
          {
            if( child.GetAttributeValue<bool>(IronAttributes.Routed) )
            {
              yield return new ChangeAttribute<bool?>(IronAttributes.Routed, false, Match).Target(child);
            }
          }
        }
      }

      // Played orders are reset and the sword and raven tokens are un-routed under the Cleanup
      // sub-phase.
      yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, (int)ActionSubPhases.Cleanup, Match);

      // Reset played orders to none
      yield return new ChangeAttribute<EntityID[]>(IronAttributes.PlayedOrders, new EntityID[ 0 ], Match);

      // Unrout Sword and Raven tokens
      if( ip.SwordToken.GetAttributeValue<bool>(IronAttributes.Routed) )
      {
        yield return new ChangeAttribute<bool?>(IronAttributes.Routed, false, Match).Target(ip.SwordToken);
      }
      if( ip.RavenToken.GetAttributeValue<bool>(IronAttributes.Routed) )
      {
        yield return new ChangeAttribute<bool?>(IronAttributes.Routed, false, Match).Target(ip.RavenToken);
      }

      // Check if it is the last round for the game
      if( ip.GetAttributeValue(TCAttributes.OnTurn, 0) == imit.GetMaxRounds() )
      {
        // For example, with OnTurn at 10 and a maximum of 10 rounds, GameOver and its reason are
        // set here and this round ends the game.
        yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Target(ip);
        yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "match_completed_max_rounds", Match).Target(Match.Playmat);
      }

      // Fire action event for websocket
      yield return ActionDecorators.Fire(new Canis.events.Event("PostActionPhase_" + round), Match);
    }

    private bool isGameOver()
    {
      return Match.Playmat.GetAttributeValue<bool>(IronAttributes.GameOver);
    }
  }

  /// <summary>
  /// Resolves consolidate-power and muster orders. Players holding an order that can muster in a
  /// castle or stronghold are handled separately from everyone else.
  /// </summary>
  public class ActionPhaseConsolidatePowerTokensSubState : Action
  {
    public ActionPhaseConsolidatePowerTokensSubState(Canis.Match match) : base(match) { }

    /// <summary>
    /// Stage one walks players in turn order and skips the special players. Stage two loops over
    /// the special players until none remain.
    /// </summary>
    public override IEnumerable<Action> execute( )
    {
      var im = (IronMatch)Match;
      var ip = im.IronPlaymat;

      // The special set is computed once for stage one and recomputed at the end of each stage-two
      // pass.
      var specialPlayers = GetSpecialConsolidatePlayers();
      foreach( var player in im.TurnOrderedPlayers )
      {
        if (specialPlayers.Contains(player)) continue;
        var house = player.House();

        var orders =
          ip.GetOrdersInPlay(house, OrderTypes.ConsolidatePower)
            .Concat(ip.GetOrdersInPlay(house, OrderTypes.Muster));
        foreach( var order in orders )
        {
          var p = (IronPlayer)order.OwningPlayer;
          var isMusterOrder = order.OrderTypes().Contains(OrderTypes.Muster);
          // A non-special player's starred or muster order on a castle or stronghold means
          // CanMusterAt was false. The owner gets the fail selection instead: a muster becomes a
          // no-op and a starred consolidate falls back to plain consolidation.
          if( (order.HasStar() || isMusterOrder) && ip.HasCastleOrStronghold(order.Parent) )
          {
            foreach( var action in FailToMusterSelection(p, order, isMusterOrder) )
            {
              yield return action;
            }

            continue;
          }

          // Orders already in the owner's pool are not consolidated again.
          if( order.Parent != p.OrderPool)
            yield return new ConsolidateOrder(order, Match).Targeted(p);
        }
      }

      // This relies on the yielded actions removing orders. The loop only ends once
      // GetSpecialConsolidatePlayers returns an empty list.
      while (specialPlayers.Any())
      {
        // Lower IronThroneSpot goes first. The default of 10 puts players without a spot last.
        var orderedPlayers = specialPlayers.OrderBy(a => a.GetAttributeValue<int>(IronAttributes.IronThroneSpot, 10));

        // A lone special player first resolves plain consolidate orders, then resolves only the
        // first special order per pass, and the loop recomputes before the next.
        if (specialPlayers.Count() == 1)
        {
          var specialHouse = specialPlayers.First().House();
          var nonSpecialOrders = GetNonSpecialOrders(specialHouse);
          var specialOrders = GetSpecialOrders(specialHouse);
          foreach (var order in nonSpecialOrders)
          {
            var p = (IronPlayer) order.OwningPlayer;
            if( order.Parent != p.OrderPool)
              yield return new ConsolidateOrder(order, Match).Targeted(order.OwningPlayer);
          }

          if (specialOrders.Any())
          {
            yield return new ChooseHowToConsolidate(im).Targeted(specialOrders.First());
          }
        }
        else
        {
          foreach (var p in orderedPlayers)
          {
            var player = (IronPlayer)p;
            var playerHouse = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            // This array holds every consolidate and muster order, starred or not. A player with
            // one starred and one plain consolidate order is therefore asked to choose between
            // both.
            var specialOrders = ip.GetOrdersInPlay(playerHouse, OrderTypes.ConsolidatePower)
                                  .Concat(ip.GetOrdersInPlay(playerHouse, OrderTypes.Muster)).ToArray();

            if (specialOrders.Length > 1)
            {
              TargetPicker<Entity> targetPicker = new SelectedFrom(specialOrders, im, true, 1, 1, true).WithPrompt(
                "IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate");
              targetPicker = (TargetPicker<Entity>)targetPicker.WithContext(player);
              yield return new SelectionAction(player,
                new gamelib.IronCanis.match.actions.ChooseOrderToConsolidate(im).Targeted(targetPicker),
                "IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate.Opponent",
                im);
            }
            else if (specialOrders.Length == 1)
            {
              yield return new ChooseHowToConsolidate(im).Targeted(specialOrders.First());
            }

            // Plain consolidate orders for this house are resolved only once no starred or muster
            // order remains.
            if (GetSpecialOrders(playerHouse).IsEmpty())
            {
              var nonSpecialOrders = GetNonSpecialOrders(playerHouse);
              foreach (var order in nonSpecialOrders)
              {
                yield return new ConsolidateOrder(order, Match).Targeted(player);
              }
            }
          }

        }
        specialPlayers = GetSpecialConsolidatePlayers();
      }
    }

    /// <summary>
    /// Yields a single selection whose only valid target is the owner. It is keyed by the order's
    /// area ID, and its prompt fills [location] with the area index. When the owner confirms, the
    /// wrapped action runs: a no-op for a muster order, or plain consolidation otherwise.
    /// </summary>
    private IEnumerable<Action> FailToMusterSelection( IronPlayer owner, Entity order, bool isMusterOrder )
    {
      EntityID[] validIds = { owner.EntityID };
      var failTargetInfo = new EntityListTargetInformation
      {
        ValidTargets = validIds,
        NumberToSelect = 1,
        MinimumToSelect = 1,
        TargetPrompt =
          new LocalizableTextVariables("IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate",
            new TextVariables().WithObject("[location]", order.Parent.Index())),
        HintTargetMap = new Dictionary<Networking.selection.TargetStrength, EntityID[]>
        {
          {Networking.selection.TargetStrength.Hint, validIds}
        }
      };

      var failTargetInfoMap = new Dictionary<EntityID, TargetInformation[]>();
      failTargetInfoMap.Add(order.Parent.EntityID, new TargetInformation[] { failTargetInfo });

      Action failAction;
      if( isMusterOrder )
      {
        failAction = new NoopAction(Match);
      }
      else
      {
        failAction = new ConsolidateOrder(order, Match);
      }

      Action innerAction = failAction.Targeted(owner);
      TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses> selectTargetsFrom = new SelectTargetsFrom(failTargetInfoMap, Match, false, true, false).WithKind("CannotMusterChoice")
        .WithPrompt(new LocalizableTextVariables("IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate"));
      selectTargetsFrom = (TargetPicker<Networking.selection.messages.outgoing.EntityIDTargetResponses>)selectTargetsFrom.WithContext(owner);

      // The inner action is targeted at the owner and then wrapped by the picker, so it runs with
      // the owner as its target once the selection is answered.
      Action outerAction = innerAction.Targeted(selectTargetsFrom);

      var vars = new TextVariables()
        .WithObject("[player]", owner.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
      yield return new SelectionAction(owner,
        outerAction,
        new LocalizableTextVariables("IronCanis.match.actions.ActionPhaseConsolidatePowerTokenSubPhase.ChooseOrderToConsolidate.Opponent", vars), Match);
    }

    /// <summary>
    /// Returns each player once, through Distinct, who owns a muster or starred consolidate order
    /// in a castle or stronghold area where CanMusterAt is true.
    /// </summary>
    private List<PlayerEntity> GetSpecialConsolidatePlayers()
    {
      var ip = (IronPlaymat)Match.Playmat;
      return ip.GetAllOrdersInPlay()
        .Where(a => {
          var orderTypes = a.OrderTypes();
          var isMusterOrder = orderTypes.Contains(OrderTypes.Muster);
          var isConsolOrder = orderTypes.Contains(OrderTypes.ConsolidatePower);
          var hasStar = a.HasStar();
          var hasCastleOrStronghold = ip.HasCastleOrStronghold(a.Parent);
          var canMuster = ((IronPlayer)a.OwningPlayer).CanMusterAt(a.Parent);
          // && binds tighter than ||, so this reads (starred consolidate or any muster) and castle
          // and can muster.
          return (hasStar && isConsolOrder || isMusterOrder) && hasCastleOrStronghold && canMuster;
        })
        .Select(a => a.OwningPlayer)
        .Distinct()
        .ToList();
    }

    /// <summary>
    /// Unlike the player filter, this checks neither for a castle nor for CanMusterAt. It keeps
    /// starred consolidate orders and all muster orders.
    /// </summary>
    private List<Entity> GetSpecialOrders(FamilyHouses house)
    {
      var ip = (IronPlaymat) Match.Playmat;
      return ip.GetOrdersInPlay(house, OrderTypes.ConsolidatePower)
        .Concat(ip.GetOrdersInPlay(house, OrderTypes.Muster))
        .Where(a => {
          var isMusterOrder = a.OrderTypes().Contains(OrderTypes.Muster);
          return a.HasStar() || isMusterOrder;
        }).ToList();
    }

    /// <summary>
    /// Only unstarred consolidate orders are kept. Muster orders are never included.
    /// </summary>
    private List<Entity> GetNonSpecialOrders(FamilyHouses house)
    {
      var ip = (IronPlaymat) Match.Playmat;
      return ip.GetOrdersInPlay(house, OrderTypes.ConsolidatePower)
        .Concat(ip.GetOrdersInPlay(house, OrderTypes.Muster))
        .Where(a => {
          var isConsol = a.OrderTypes().Contains(OrderTypes.ConsolidatePower);
          var hasStar = a.HasStar();
          return isConsol && !hasStar;
        }).ToList();
    }
  }
}
