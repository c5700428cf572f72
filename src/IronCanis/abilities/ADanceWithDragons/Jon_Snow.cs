/*
 * Lets the card owner move the playmat's WildlingIndex one step up, one step down, or leave it as
 * it is, through a three-way custom choice wrapped in a SelectionAction. Both candidate values
 * come from the current index at the moment the actions are built. They are clamped to the range 0
 * to 5.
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
using System.Collections.Generic;
using System.Linq;
using Action = Canis.actions.Action;
using Context = Canis.context.Context;

namespace IronCanis.abilities.ADanceWithDragons {
  public class ADWD_JonSnowAbility : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "ADWD_JonSnowAbility";
    public override AbilityID GetAbilityID() => AbilityID;

    public ADWD_JonSnowAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public ADWD_JonSnowAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      IronPlayer cardOwner = (IronPlayer)Parent.Parent.OwningPlayer;

      // A playmat without a WildlingIndex attribute is read as 0.
      int index = Match.Playmat.GetAttributeValue(IronAttributes.WildlingIndex, 0);

      // The three actions are listed in the same order as the three labels: increase, decrease,
      // pass. At index 5 the increase option writes 5 again, and at index 0 the decrease option
      // writes 0. Pass is a NoopAction that changes nothing.
      Action inner =
          new CustomChoiceActions(Match, new Action[] {
              new ChangeAttribute<int?>(IronAttributes.WildlingIndex, Math.Min(5, index + 1), Match).Targeting(Match.Playmat),
                new ChangeAttribute<int?>(IronAttributes.WildlingIndex, Math.Max(0, index - 1), Match).Targeting(Match.Playmat),
                new NoopAction(Match)})
          .Targeting(new SelectedCustomChoice(Match, new LocalizableText[] {
              new LocalizableText("JonSnow.Increase"),
              new LocalizableText("JonSnow.Decrease"),
              new LocalizableText("JonSnow.Pass")})
          .WithPrompt("IronCanis.match.actions.ADWD_JonSnowAbility.Prompt").WithKind("CustomChoicePick"))
          .WithContext(cardOwner);

      // The opponent message key is passed here as a raw string, unlike the choice labels, which
      // are wrapped in LocalizableText.
      yield return new SelectionAction(cardOwner, inner, "IronCanis.match.actions.OpponentADWD_JonSnowAbility", Match);
    }

    public override AIChoice Evaluate(AIChoiceContext context) {
      return base.Evaluate(context);
    }
  }
}
