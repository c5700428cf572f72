/*
 * When the card carrying this ability is the defending card in the current combat, this sends an
 * effect message naming the card and then doubles the Strength of one Defense order in the combat
 * zone. GetInternalActions reads the CombatInfo attribute off the playmat to find the defending
 * card and the combat zone entity. The message is yielded before the boost, so it goes out first.
 * Nothing is yielded on the attacking side.
 */
using System.Collections.Generic;
using System.Linq;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages.effect;
using Canis.utils.ids;
using Canis.utils.localization;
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
  public class CatelynStarkAbility : IronAbilityDefinition
  {
    /// <summary>
    /// Created once per type and shared by every instance, so GetAbilityID returns the same ID
    /// however many copies exist.
    /// </summary>
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "CatelynStarkAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public CatelynStarkAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public CatelynStarkAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      // get necessary information
      var playmat = (IronPlaymat)Match.Playmat;
      var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

      // if this card is defending
      if (Parent.Parent == combatInfo.GetDefendingCardEntity(match))
      {
        var effect = new IronMessage_Effect_GenericCombatCardEffect()
        {
          entityID = Parent.Parent.EntityID
        };

        yield return new EffectPlayed
        {
          EffectMessage = effect
        }.Send(Match, true);

        // An order with no OrderType attribute falls back to an empty list and so never matches.
        var empoweredOrders = combatInfo.GetCombatZoneEntity(match).Children.Where(child => (((ObjectAttributes)child).GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.Defense)));

        if (empoweredOrders.Any())
        {
          var orderCard = empoweredOrders.First();

          // The boost equals the order's own Strength, which doubles it: Strength 1 gives a boost
          // of 1 and ends at 2, and a missing Strength reads as 0 and adds nothing.
          int boostAmount = ((ObjectAttributes)orderCard).GetAttributeValue<int>(IronAttributes.Strength, 0);

          yield return new IncreaseIntAttr(IronAttributes.Strength, boostAmount, Match).Targeting(orderCard).Until(new Event("CombatDone"));
        }
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
