/*
 * Resolves a house card choice read from the action's target response. Choosing the acting entity
 * itself applies a DiscardAfterPlay change to it until the CombatDone event. Choosing any other
 * entity moves that entity into the owning player's hand. In both cases the owning player then
 * pays power tokens equal to the chosen entity's Strength.
 */
using System.Collections.Generic;
using System.Linq;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.actions;
using Canis.entities;
using Canis.attributes;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;

namespace IronCanis.match.actions.HouseActions
{
    public class MelisandreAction : Canis.actions.Action
    {
        /// <summary>
        /// The card whose ability is resolving; it is compared by reference against the chosen
        /// target to pick the branch.
        /// </summary>
        Entity entity;
        public MelisandreAction(Canis.Match m, Entity e) : base(m) 
        {
            entity = e;
        }
        public override IEnumerable<Canis.actions.Action> execute()
        {
            EntityIDTargetResponses rsp = context.GetTarget<EntityIDTargetResponses>();
            if (rsp.entityID != null)
            {
                var er = (EntityListTargetResponse)rsp.targetResponses.First();
                Entity target;
                if (er.EntityList.Any() && Match.Entities.TryGetValue(er.EntityList.First(), out target))
                {
                    if (target == entity)
                    {
                        yield return new FlipBoolAttr(IronAttributes.DiscardAfterPlay, false, Match).Targeting(entity)
                                    .Until(new Canis.events.Event("CombatDone"));
                    }
                    else
                    {
                         yield return new Canis.actions.Move(((IronPlayer)entity.OwningPlayer).Hand, Match).Targeting(target);
                    }
                    // Strength defaults to 0 when the target lacks it, so the cost can be zero.
                    yield return new RemovePowerToken(Match, target.GetAttributeValue(IronAttributes.Strength, 0)).Targeting(entity.OwningPlayer);
                }
            }
        }
    }
}
