/*
 * Lets the owner of the card carrying this ability discard one opposing order next to the combat.
 * Candidates come from the neighbors of the combat zone, plus its port when it has one. Within
 * those, orders of the opponent's house are collected, skipping the area the attack comes from.
 * The locations holding those orders become the choices for DiscardOrderAtChosenPiece inside a
 * SelectionAction. With no candidates nothing is yielded.
 */
using System.Collections.Generic;
using System.Linq;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.utils.ids;

using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using AbilityID = Canis.utils.ids.AbilityID;
using SerializedEntity = Canis.messages.SerializedEntity;

namespace IronCanis.abilities.WesterosAbilities
{
  public class QueenofThornsAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "QueenofThornsAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public QueenofThornsAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public QueenofThornsAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      // get necessary information
      var ironPlaymat = (IronPlaymat)Match.Playmat;
      var combatInfo = ironPlaymat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

      // determine the opponent
      AccountID opponent;
      // Sides are told apart by account ID here, not by comparing cards. Any owner who is not the
      // attacker treats the attacker as the opponent.
      if (combatInfo.Attacker == Parent.Parent.OwningPlayer.AccountID)
      {
        opponent = combatInfo.Defender;
      }
      else
      {
        opponent = combatInfo.Attacker;
      }

      var opponentHouse = Match.GetPlayerEntity(opponent).House();

      var targets = new List<Entity>();

      var combatNode = combatInfo.GetCombatZoneEntity(match);

      var neighborEdges = combatNode.NeighborEntities();

      if (combatNode.HasPort())
        neighborEdges = neighborEdges.Append(combatNode.Port);

      foreach (var connection in neighborEdges)
      {
        foreach (var child in connection.Descendents.Where(child => child.IronType() == IronTypes.Order))
        {
          // An order inside a port is mapped to the port's parent before comparing, so orders in
          // the attacking area's port are excluded too. The target added is the order's direct
          // parent, whether area or port.
          if (child.House() == opponentHouse && (child.Parent.IronType() == IronTypes.Port ? child.Parent.Parent : child.Parent) != combatInfo.GetAttackingFromLocationEntity(match))
            targets.Add(child.Parent);
        }
      }

      if (targets.Any())
      {
        var player = (IronPlayer)Parent.Parent.OwningPlayer;

        var discardAction = new DiscardOrderAtChosenPiece(Match).Targeting((TargetPicker<Entity>)new SelectedFrom(targets, Match, false, 1, -1, false, null).WithPrompt("IronCanis.match.actions.QueenofThornsAbility").WithKind("QueenOfThornsAbility").WithContext(player));

        yield return new SelectionAction(player, discardAction, "IronCanis.match.actions.OpposingQueenofThornsAbility", Match);
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
