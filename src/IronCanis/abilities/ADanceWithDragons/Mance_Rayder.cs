/*
 * Sets one final override of the current combat to the IronConstants.WildlingDefaultData entry at
 * the playmat's WildlingIndex. It picks the attacking or the defending override from the side this
 * card is on. It then yields a ChangeAttribute that stores that CombatInfo back on the playmat.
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
  public class ADWD_ManceRayderAbility : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "ADWD_ManceRayderAbility";
    public override AbilityID GetAbilityID() => AbilityID;

    public ADWD_ManceRayderAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public ADWD_ManceRayderAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      int index = Match.Playmat.GetAttributeValue(IronAttributes.WildlingIndex, 0);
      // The index defaults to 0 when the attribute is absent. It is used directly as an array
      // position, so it must lie within WildlingDefaultData's bounds.
      int defaultStrength = IronConstants.WildlingDefaultData[index];

      CombatInfo info = Match.Playmat.GetAttribute(IronAttributes.CombatInfo).Value;
      // Any card that is not the attacking card, including one outside this combat, takes the
      // defending branch.
      if (Parent.Parent == info.GetAttackingCardEntity(match)) {
        info.FinalAttackingOverride = defaultStrength;
      }
      else {
        info.FinalDefendingOverride = defaultStrength;
      }

      yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, info, Match).Targeting(Match.Playmat);
    }

    public override AIChoice Evaluate(AIChoiceContext context) {
      return base.Evaluate(context);
    }
  }
}
