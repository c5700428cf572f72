/*
 * Offers the owner of the card that holds this ability a number to pick, capped by how many power
 * tokens sit in their power pool. The picked number feeds an IncreaseStrengthForPower action on
 * that card, bounded by a CombatDone event. GetInternalActions reads the pool size and builds the
 * integer picker. It yields a single SelectionAction, and only when the pool is not empty.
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
using Action = Canis.actions.Action;
using Context = Canis.context.Context;

namespace IronCanis.abilities.ADanceWithDragons {
  public class ADWD_AeronDamphairAbility : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "ADWD_AeronDamphairAbility";
    public override AbilityID GetAbilityID() => AbilityID;

    public ADWD_AeronDamphairAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public ADWD_AeronDamphairAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      // Parent.Parent is the card entity this ability hangs off. Its owning player is cast to
      // IronPlayer, so an owner of any other type throws InvalidCastException here.
      IronPlayer cardOwner = (IronPlayer)Parent.Parent.OwningPlayer;
      int numPowers = cardOwner.PowerPool.Children.Count;

      TargetPicker<int> inner = (TargetPicker<int>)new IntTarget(numPowers, Match).WithKind("ADWD_AeronDamphairAbility")
        .WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_AeronDamphairAbility.Prompt").WithContext(cardOwner);

      // With an empty pool nothing is yielded, so the picker built above goes unused and no prompt
      // appears.
      if (numPowers > 0) {
        Action action = new IncreaseStrengthForPower(Parent.Parent, Match).Targeting(inner).Until(new Event("CombatDone"));
        yield return new SelectionAction(cardOwner, action, (string)new LocalizableText("IronCanis.abilities.ADanceWithDragons.ADWD_AeronDamphairAbility.Opponent"), match);
      }


    }

    public override AIChoice Evaluate(AIChoiceContext context) {
      return base.Evaluate(context);
    }
  }
}
