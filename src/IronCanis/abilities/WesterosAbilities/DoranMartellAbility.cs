/*
 * Drops the opponent of the card carrying this ability to the last position on one track, which
 * the card's owner chooses. The three ChangePositionOnTrack actions and the three choice labels
 * are built in matching order (Fiefdom, King's Court, Iron Throne), so the label picked lines up
 * with the action at the same position. The selection is yielded without any check, so it always
 * appears.
 */
using System.Collections.Generic;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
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
  public class DoranMartellAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "DoranMartellAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public DoranMartellAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public DoranMartellAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      var ironPlaymat = (IronPlaymat)Match.Playmat;
      var combatInfo = ironPlaymat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

      // determine the opponent
      IronPlayer opponent = (IronPlayer)Match.GetPlayerEntity(combatInfo.Attacker);
      if (Parent.Parent == combatInfo.GetAttackingCardEntity(match))
      {
        opponent = (IronPlayer)Match.GetPlayerEntity(combatInfo.Defender);
      }

      // This is the zero-based last slot: with six players in turn order, the target position is
      // 5.
      int lowestTrackPosition = ((IronMatch)Match).TurnOrderedPlayers.Count - 1;
      IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;

      // Parent.Parent is passed to each track change as its source card. Keep the action list and
      // the label list in the same order when adding or reordering tracks.
      Action changePositionAction = new CustomChoiceActions(Match, new ChangePositionOnTrack(opponent, Tracks.Fiefdom, lowestTrackPosition, Match, Parent.Parent), new ChangePositionOnTrack(opponent, Tracks.KingsCourt, lowestTrackPosition, Match, Parent.Parent), new ChangePositionOnTrack(opponent, Tracks.IronThrone, lowestTrackPosition, Match, Parent.Parent)).Targeting(new SelectedCustomChoice(Match, new LocalizableText("DoranMartellAbility.Fiefdom"), new LocalizableText("DoranMartellAbility.KingsCourt"), new LocalizableText("DoranMartellAbility.IronThrone")).WithPrompt("IronCanis.match.actions.DoranMartellAbility").WithKind("DoranMartellAbility")).WithContext(player);

      yield return new SelectionAction(player, changePositionAction, "IronCanis.match.actions.OpponentDoranMartellAbility", Match);
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
