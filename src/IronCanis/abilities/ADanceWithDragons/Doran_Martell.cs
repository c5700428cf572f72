/*
 * Trades the owner's hand size for combat bonuses on the card that holds this ability. Each card
 * beyond one adds a point of Fortifications and a point of Swords, and takes a point off Strength,
 * with all three bounded by a CombatDone event. The actions are yielded in a fixed order: the two
 * increases first, the strength set last.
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
  public class ADWD_DoranMartellAbility : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "ADWD_DoranMartellAbility";
    public override AbilityID GetAbilityID() => AbilityID;

    public ADWD_DoranMartellAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public ADWD_DoranMartellAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      IronPlayer cardOwner = (IronPlayer)Parent.Parent.OwningPlayer;
      // One card is left out of the count: 4 cards give 3, and an empty hand gives -1.
      int count = cardOwner.Hand.Children.Count - 1;

      int originalStrength = Parent.Parent.GetAttributeValue(IronAttributes.Strength, 0);
      // Strength is read once and floored at zero. Strength 5 with count 3 gives 2, while strength
      // 2 with count 3 gives 0 rather than -1.
      int newStrength = Math.Max(originalStrength - count, 0);

      yield return new IncreaseIntAttr(IronAttributes.Fortifications, count, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
      yield return new IncreaseIntAttr(IronAttributes.Swords, count, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
      yield return new SetIntAttr(IronAttributes.Strength, newStrength, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
    }

    public override AIChoice Evaluate(AIChoiceContext context) {
      return base.Evaluate(context);
    }
  }
}
