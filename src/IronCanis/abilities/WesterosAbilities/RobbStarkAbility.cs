/*
 * Sets the owner of the card carrying this ability as the retreat player by yielding a single
 * SetRetreatPlayer with the owner's account ID. That action is tied by Until to a CombatDone
 * event. No combat state is read, so it applies the same whether the card attacks or defends.
 */
using System.Collections.Generic;

using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.utils.ids;

using IronCanis.data;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using AbilityID = Canis.utils.ids.AbilityID;
using SerializedEntity = Canis.messages.SerializedEntity;

namespace IronCanis.abilities.WesterosAbilities
{
  public class RobbStarkAbility : IronAbilityDefinition
  {
    /// <summary>
    /// One static ID shared by all instances, returned by GetAbilityID.
    /// </summary>
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "RobbStarkAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public RobbStarkAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public RobbStarkAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;

      yield return new SetRetreatPlayer(player.AccountID, Match).Until(new Event("CombatDone"));
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
