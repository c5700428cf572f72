/*
 * Resolves a Westeros card by refreshing its own deck and then drawing and running the next card.
 * It finds which phase deck holds it and shuffles that phase's discard back into the deck. It
 * records the top card's ID in the matching playmat attribute and announces it with an effect. It
 * then runs the drawn card's ability inline with the same context and finally moves that card to
 * the discard.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using Canis.context;
    using IronCanis.match;
    using Canis;
    using System;
    using System.Linq;
    using IronCanis.networking.messages.effect;
    using Canis.utils.ids;
    using System.Collections.Generic;
    using Canis.actions;
    using Canis.entities;
    using Canis.json.events;
    using Canis.messages.effect;
    using Canis.utils;
    using IronCanis.match.actions;
    using IronCanis.match.entities;

    public class WinterisComingAbility : IronAbilityDefinition
    {

      public override AbilityID GetAbilityID()
      {
        return AbilityID;
      }

      public WinterisComingAbility(Canis.Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {}
      public WinterisComingAbility(Canis.messages.SerializedEntity se, Canis.Match m, Canis.entities.Entity parent) : base(se, m, parent) {}


      public static AbilityID AbilityID = new AbilityID();
      public static string AbilityName = "WinterisComingAbility";

      public override IEnumerable<Canis.actions.Action> GetInternalActions(Canis.Match match, Canis.context.Context context)
      {
        IronPlaymat playmat = (IronPlaymat) match.Playmat;

        // The ability sits three levels below its deck. Any pile other than the phase one deck is
        // handled as phase two.
        Entity ourPile = this.Parent.Parent.Parent;
        Canis.entities.Entity ourDiscardToShuffleBack;
        Canis.attributes.AttributeDefinition<Canis.utils.ids.EntityID> activePileToSet;

        if (ourPile == playmat.WesterosPhaseOneDeck)
        {
          ourDiscardToShuffleBack = playmat.WesterosPhaseOneDiscard;
          activePileToSet = IronCanis.data.attributes.IronAttributes.WesterosCardPhaseOne;
        }else{
          ourDiscardToShuffleBack = playmat.WesterosPhaseTwoDiscard;
          activePileToSet = IronCanis.data.attributes.IronAttributes.WesterosCardPhaseTwo;
        }
        yield return new ShuffleBackToPile(ourDiscardToShuffleBack, ourPile, Match);

        // Read after the shuffle action has been yielded, so it takes whatever card is first in
        // the pile at that point.
        Entity newCard = ourPile.Children[0];
        yield return new ChangeAttribute<EntityID>(activePileToSet, newCard.EntityID, Match).Targeting(playmat);
        
        yield return new EffectPlayed
        {
          EffectMessage = new WesterosCardEffect(){attr = activePileToSet.Key}
        }.Send(Match);
        

        // First needs the card to have at least one child. The first child of that child is cast
        // to IronAbilityDefinition, which throws for any other entity type.
        Entity child = newCard.Children.First();
        if (child != null && child.Children.Any())
        {
          IronAbilityDefinition definition = (IronAbilityDefinition) child.Children[0];
          // The drawn card's actions are yielded in place, so they come before the card is moved
          // to the discard below.
          foreach (Canis.actions.Action action in definition.Run(match, context))
          {
            yield return action;
          }
        }

        yield return new Canis.actions.Move(ourDiscardToShuffleBack, Match).Targeting(newCard);
      }

      
      public override CostAction Cost(Canis.Match match, Canis.context.Context context)
      {
          return new NoCostAction(match);
      }

    }
}
