/*
 * Copies the Swords, Fortifications and Strength values of an entity chosen in the target response
 * onto the acting entity, as increases that last until the CombatDone event, then charges the
 * owning player two power tokens. Nothing happens when the response has no entity ID, its list is
 * empty or the ID is not among the match's entities.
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
    public class QyburnAction : Canis.actions.Action
    {
        Entity entity;
        public QyburnAction(Canis.Match m, Entity e)
            : base(m)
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
                    // Missing attributes read as 0, and an increase is still yielded for them; a
                    // target with Swords 1 and no Fortifications adds 1 Swords and 0
                    // Fortifications.
                    int swords = target.GetAttributeValue(IronAttributes.Swords, 0);
                    int fortifications = target.GetAttributeValue(IronAttributes.Fortifications, 0);
                    int strength = target.GetAttributeValue(IronAttributes.Strength, 0);
                    yield return new IncreaseIntAttr(IronAttributes.Swords, swords, Match).Targeting(entity)
                        .Until(new Canis.events.Event("CombatDone"));
                    yield return new IncreaseIntAttr(IronAttributes.Fortifications, fortifications, Match).Targeting(entity)
                        .Until(new Canis.events.Event("CombatDone"));
                    yield return new IncreaseIntAttr(IronAttributes.Strength, strength, Match).Targeting(entity)
                        .Until(new Canis.events.Event("CombatDone"));
                    // The cost is fixed at 2 here, unlike the Strength-based cost in
                    // MelisandreAction.
                    yield return new RemovePowerToken(Match, 2).Targeting(entity.OwningPlayer);
                }
            }
        }
    }
}
