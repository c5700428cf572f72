/*
 * Gives the card carrying this ability a one-point bonus whose kind depends on its combat side.
 * The effect message naming the card is sent first on every path. CombatInfo then decides whether
 * Fortifications or Swords is raised, and each bonus is tied by Until to a CombatDone event.
 */
using System.Collections.Generic;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages.effect;
using Canis.utils.ids;
using IronMessage_Effect_GenericCombatCardEffect = IronCanis.networking.messages.effect.GenericCombatCardEffect;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using AbilityID = Canis.utils.ids.AbilityID;
using SerializedEntity = Canis.messages.SerializedEntity;

namespace IronCanis.abilities.WesterosAbilities
{
  public class NymeriaSandAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "NymeriaSandAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public NymeriaSandAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public NymeriaSandAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      var effect = new IronMessage_Effect_GenericCombatCardEffect()
      {
        entityID = Parent.Parent.EntityID
      };

      // This is yielded before the side check, so the message goes out whether the card attacks or
      // defends.
      yield return new EffectPlayed
      {
        EffectMessage = effect
      }.Send(Match, true);

      // get necessary information
      var playmat = (IronPlaymat)Match.Playmat;
      var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

      // Only the defending card gets Fortifications; every other case, including attacking, falls
      // to the Swords branch.
      if (Parent.Parent == combatInfo.GetDefendingCardEntity(match))
      {
        yield return new IronCanis.match.actions.IncreaseIntAttr(IronAttributes.Fortifications, 1, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
      }
      else
      {
        // Both bonuses target the card entity itself, not a unit or an order in the combat zone.
        yield return new IronCanis.match.actions.IncreaseIntAttr(IronAttributes.Swords, 1, Match).Targeting(Parent.Parent).Until(new Event("CombatDone"));
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
