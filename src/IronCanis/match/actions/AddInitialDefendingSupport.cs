/*
 * Fills combatInfo.InitialDefendingSupport with support from areas bordering the combat zone. The
 * defender must own the order, and the playmat must allow support from that area. It records state
 * on combatInfo and yields no actions.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
  public class AddInitialDefendingSupport : Action
  {
    private readonly CombatInfo combatInfo;
    private readonly IronPlaymat ironPlaymat;

    public AddInitialDefendingSupport( Canis.Match m, CombatInfo combatInfo ) : base(m)
    {
      ironPlaymat = (IronPlaymat)m.Playmat;
      this.combatInfo = combatInfo;
    }

    public override IEnumerable<Action> execute( )
    {
      var neighboringTerritories = combatInfo.GetCombatZoneEntity(Match)
        .GetAttributeValue(TCAttributes.NeighborEntities,
          new List<Canis.utils.ids.EntityID>()).Select(a => Match.Entities[a]);

      var supportingNeighbors = new List<Entity>();

      foreach( var neighbor in neighboringTerritories )
      {
        var canBeSupportedFrom = ironPlaymat.AbleToSupport(combatInfo.GetCombatZoneEntity(Match), neighbor);
        // The break takes only the first qualifying support order in each neighbor, so a single
        // area contributes at most once.
        foreach( var child in neighbor.Children )
        {
          var isOrder = child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order;
          var orderContainsSupport = child.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.Support);
          // Ownership is checked by comparing the order owner's AccountID with the defender ID,
          // both cast to TypedID.
          if( isOrder && orderContainsSupport && canBeSupportedFrom && (Canis.utils.ids.TypedID)child.OwningPlayer.AccountID == (Canis.utils.ids.TypedID)combatInfo.Defender)
          {
            supportingNeighbors.Add(child);
            break;
          }
        }
      }

      foreach( var supportingOrder in supportingNeighbors )
      {
        // GetSupportAmount is given 1 as the fallback value and is keyed by the supporting area's
        // ID.
        int amount = combatInfo.GetSupportAmount(supportingOrder.Parent.EntityID, Match, 1);
        combatInfo.InitialDefendingSupport.Add(new SupportInfo(supportingOrder.Parent.EntityID, amount, combatInfo.Defender));
      }

      yield break;
    }
  }
}
