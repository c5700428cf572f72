/*
 * Acts when the card that holds this ability is defending in a combat zone tied to House Tyrell. A
 * zone counts if it holds a Tyrell power entity or has Tyrell as its home area. In that case it
 * sets the attacking final override to 2 and marks the override as affecting the opponent. The
 * changed CombatInfo is written back to the playmat through a ChangeAttribute; otherwise nothing
 * is yielded.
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
  public class ADWD_MargaeryTyrellAbility : IronAbilityDefinition {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "ADWD_MargaeryTyrellAbility";
    public override AbilityID GetAbilityID() => AbilityID;

    public ADWD_MargaeryTyrellAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {

    }
    public ADWD_MargaeryTyrellAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {

    }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context) {
      CombatInfo combatInfo = Match.Playmat.GetAttribute(IronAttributes.CombatInfo).Value;
      // Exists scans the combat zone's children. A child counts only when its House is Tyrell and
      // its IronType is Power; missing attributes default to None and never match.
      bool hasTyrinPower = combatInfo.GetCombatZoneEntity(match).Children.Exists(child => {
        bool isTyrel = child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Tyrell;
        bool isPowerType = child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Power;
        return isTyrel && isPowerType;
      });

      bool isTyrelZone = combatInfo.GetCombatZoneEntity(match).GetAttributeValue(IronAttributes.HomeArea, FamilyHouses.None) == FamilyHouses.Tyrell;

      // Being the defending card is required in every case, and either Tyrell condition alone then
      // suffices. For example, defending in a zone whose home area is Tyrell but that holds no
      // Tyrell power still triggers the override.
      bool shouldEnforce = (combatInfo.GetDefendingCardEntity(match) == Parent.Parent) &&
          (hasTyrinPower || isTyrelZone);
      if (shouldEnforce) {
        combatInfo.FinalAttackingOverride = 2;
        combatInfo.OverrideAffectsOpponent = true;
        yield return new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combatInfo, Match).Targeting(Match.Playmat);
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context) {
      return base.Evaluate(context);
    }
  }
}
