/*
 * Gives the card that holds this ability one extra strength until CombatDone when the opposing
 * player's house has a lower fiefdom index on the playmat than its own house. It reads the
 * playmat's CombatInfo to find which side the card is on. It then resolves both players' houses
 * and compares their fiefdom indices.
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
using Action = Canis.actions.Action;
using Context = Canis.context.Context;

namespace IronCanis.abilities.ADanceWithDragons {
  public class ADWD_EuronCrowsEyeAbility : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "ADWD_EuronCrowsEyeAbility";
    public override AbilityID GetAbilityID() => AbilityID;

    public ADWD_EuronCrowsEyeAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public ADWD_EuronCrowsEyeAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      IronPlaymat playmat = (IronPlaymat)Match.Playmat;
      CombatInfo info = playmat.GetAttribute(IronAttributes.CombatInfo).Value;

      AccountID ourId, opponentId;
      // Reference equality with the attacking card decides the side. Any other card, including one
      // outside this combat, takes the defender branch.
      if (Parent.Parent == info.GetAttackingCardEntity(match)) {
        ourId = info.Attacker;
        opponentId = info.Defender;
      }
      else {
        ourId = info.Defender;
        opponentId = info.Attacker;
      }

      FamilyHouses opponentHouse = Match.GetPlayerEntity(opponentId)
        .GetAttributeValue(IronAttributes.House, FamilyHouses.None);

      // A player without a House attribute falls back to FamilyHouses.None, which is passed to
      // GetFiefdomIndex like any other house.
      int opponentFiefdom = playmat.GetFiefdomIndex(opponentHouse);
      FamilyHouses ourHouse = Match.GetPlayerEntity(ourId)
      .GetAttributeValue(IronAttributes.House, FamilyHouses.None);
      int ourFiefdom = playmat.GetFiefdomIndex(ourHouse);

      // Only a strictly lower opponent index counts: opponent 1 against ours 3 yields the boost,
      // and equal indices yield nothing.
      if (opponentFiefdom < ourFiefdom) {
        yield return new IncreaseIntAttr(IronAttributes.Strength, 1, Match).Targeting(Parent.Parent)
                .Until(new Event("CombatDone"));
      }

    }

    public override AIChoice Evaluate(AIChoiceContext context) {
      return base.Evaluate(context);
    }
  }
}
