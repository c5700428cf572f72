/*
 * Makes the owner of the card carrying this ability pick a card from the opponent's hand to
 * discard. The opponent is the other combat side. When that hand holds exactly one card, the
 * opponent's discard pile is shuffled back before the choice. The IDs of the cards that were in
 * the discard go to ChooseCardToDiscard as its exclude list. The choice is wrapped in a
 * SelectionAction for the owner.
 */
using System.Collections.Generic;
using System.Linq;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.utils.ids;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using AbilityID = Canis.utils.ids.AbilityID;
using SerializedEntity = Canis.messages.SerializedEntity;

namespace IronCanis.abilities.WesterosAbilities
{
  public class PatchfaceAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "PatchfaceAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public PatchfaceAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public PatchfaceAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      // get necessary information
      var ironPlaymat = (IronPlaymat)Match.Playmat;
      var combatInfo = ironPlaymat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
      // determine the opponent
      IronPlayer opponent;
      Entity supportCard2;
      if (Parent.Parent == combatInfo.GetAttackingCardEntity(match))
      {
        opponent = (IronPlayer)Match.GetPlayerEntity(combatInfo.Defender);
        supportCard2 = combatInfo.GetDefendingCardEntity(match);
      }
      else
      {
        opponent = (IronPlayer)Match.GetPlayerEntity(combatInfo.Attacker);
        supportCard2 = combatInfo.GetAttackingCardEntity(match);
      }

      IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;

      var excludeList = new List<EntityID>();
      // With zero cards, or two or more, in hand the exclude list stays empty.
      if (opponent.Hand.Children.Count == 1)
      {
        // The IDs are captured before ShuffleBackToPile is yielded, since that action works on
        // this same pile. With one card in hand and three in the discard, the list holds those
        // three IDs.
        excludeList = opponent.Discard.Children.Select(card => card.EntityID).ToList();

        yield return new ShuffleBackToPile(opponent.Discard, opponent.Hand, Match);
      }
      // Parent.Parent is passed as the source card, and the opponent's hand is the pile to choose
      // from.
      var chooseCardToDiscard = new ChooseCardToDiscard(player, opponent.Hand, "IronCanis.match.actions.PatchfaceAbility", Match, excludeList, Parent.Parent, false, "PatchfaceDiscard");

      yield return new SelectionAction(player, chooseCardToDiscard, "IronCanis.match.actions.OpposingPatchfaceAbility", Match);
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
