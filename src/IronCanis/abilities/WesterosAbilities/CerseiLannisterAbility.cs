/*
 * Lets the owner of the card carrying this ability remove one order that belongs to the opposing
 * house. CombatInfo decides the opponent, who is whichever combat side the card is not on. The
 * opponent's house then selects the orders in play. If any exist, the owner gets a SelectionAction
 * wrapping a discard of the chosen one. With no opposing orders nothing is yielded.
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
using Canis.events;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using AbilityID = Canis.utils.ids.AbilityID;
using SerializedEntity = Canis.messages.SerializedEntity;

namespace IronCanis.abilities.WesterosAbilities
{
  public class CerseiLannisterAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "CerseiLannisterAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public CerseiLannisterAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public CerseiLannisterAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      // get necessary information
      var playmat = (IronPlaymat)Match.Playmat;
      var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
      IronPlayer opponent;

      // Any card other than the attacking card, including the defending one, treats the attacker
      // as the opponent.
      if (Parent.Parent == combatInfo.GetAttackingCardEntity(match))
      {
        opponent = (IronPlayer)Match.GetPlayerEntity(combatInfo.Defender);
      }
      else
      {
        opponent = (IronPlayer)Match.GetPlayerEntity(combatInfo.Attacker);
      }

      // A player without a House attribute reads as FamilyHouses.None.
      var opponentHouse = ((ObjectAttributes)opponent).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

      var opponentOrders = playmat.GetOrdersInPlay(opponentHouse, OrderTypes.None);
      if (opponentOrders.Any())
      {
        var player = (IronPlayer)Parent.Parent.OwningPlayer;

        // The picker offers only the opponent's orders and prompts the owner, who is set as the
        // picker's context.
        Action discardAction = new DiscardOrderAtChosenPiece(Match).Targeting((TargetPicker<Entity>)new SelectedFrom(opponentOrders, Match, false, 1, -1, false, null).WithPrompt("IronCanis.match.actions.CerseiLannisterAbility").WithContext(player));

        yield return new SelectionAction(player, discardAction, "IronCanis.match.actions.OpponentCerseiLannisterAbility", match);
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
