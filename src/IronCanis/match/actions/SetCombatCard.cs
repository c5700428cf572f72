/*
 * Records the card a player picked for the current combat. It reads the selection response from
 * the action's context and stores the picked entity's ID as the attacking or defending card in the
 * playmat's CombatInfo. The updated CombatInfo is then written back with a ChangeAttribute
 * targeting the playmat.
 */
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Logging;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using Utils;

namespace IronCanis.match.actions {
  public class SetCombatCard : Action {
    private readonly CombatCardVariety cardVariety;

    public SetCombatCard(Match match, CombatCardVariety cardVariety) : base(match) {
      this.cardVariety = cardVariety;
    }

    public override System.Collections.Generic.IEnumerable<Action> execute() {
      IronPlaymat ip = (IronPlaymat) this.Match.Playmat;
      CombatInfo  ci = ip.GetAttribute(IronAttributes.CombatInfo).Value;
      EntityIDTargetResponses entityIDTarget = context.GetTarget<EntityIDTargetResponses>();
      // With no entity ID in the response, the action yields nothing and CombatInfo stays as it
      // was.
      if (entityIDTarget.entityID != null) {
        // Only the first target response is read, and within it only the first entity in the list.
        EntityListTargetResponse entityResponse = (EntityListTargetResponse)entityIDTarget.targetResponses.First();

        if (!entityResponse.EntityList.IsEmpty() &&
            this.Match.Entities.TryGetValue(entityResponse.EntityList.First(), out var entity)) {
          // Any other variety leaves ci unchanged, but the same CombatInfo is still written back.
          switch (cardVariety) {
            case CombatCardVariety.Attacking:
              ci.AttackingCard = entity.EntityID;
              break;
            case CombatCardVariety.Defending:
              ci.DefendingCard = entity.EntityID;
              break;
          }

          yield return ActionDecorators.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, ci, Match), ip);
        } else {
          // An empty list or an ID not found in Match.Entities only logs, and no change is
          // yielded.
          Debug.LogError("We couldn't find our entity associated with the SetCombatCard Selection!");
        }
      }
    }
  }
}
