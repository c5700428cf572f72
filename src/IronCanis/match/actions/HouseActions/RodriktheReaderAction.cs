/*
 * Lets a player view one card of each kind from a chosen Westeros deck and place one of them at
 * position 0 of its deck. RodriktheReaderAction picks the deck from an integer target and keeps
 * one card per distinct ArchID. It offers those cards in an optional reveal selection whose answer
 * goes to RodriktheReaderAction2. RodriktheReaderAction2 and RodriktheReaderAction3 run the same
 * steps on that answer: shuffle the chosen card's deck, then move the card to position 0.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using IronCanis.match.targetpickers;
using Action = Canis.actions.Action;
using Canis.json.events;
using Canis.utils.localization;

namespace IronCanis.match.actions.HouseActions
{
    public class RodriktheReaderAction : Action
    {
        private Entity entity;

        public RodriktheReaderAction(Match m, Entity e) : base(m)
        {
            entity = e;
        }

        public override IEnumerable<Action> execute() {

            IronPlaymat p = (IronPlaymat) Match.Playmat;
            // Target 1 selects the phase two deck and 2 the phase three deck; any other value,
            // including 0, keeps the phase one deck.
            int target = context.GetTarget<int>();
            Entity deck = p.WesterosPhaseOneDeck;
            

            switch (target)
            {
                case 1:
                    deck = p.WesterosPhaseTwoDeck;
                    break;
                case 2:
                    deck = p.WesterosPhaseThreeDeck;
                    break;
            }

            // Collects each distinct ArchID in deck order, then takes the first card carrying it,
            // so duplicates collapse to one representative. For example, cards with ArchIDs A, B,
            // A give two choices: the first A card and the B card.
            IEnumerable<Canis.utils.ids.ArchetypeID> archetypeIds = deck.Children
                                                            .Select(card => (card as Canis.attributes.ObjectAttributes)
                                                                                            .GetAttribute<Canis.utils.ids.ArchetypeID>(IronAttributes.ArchID).Value).Distinct();

            var finalCards = new List<Entity>();

            foreach (Canis.utils.ids.ArchetypeID archID in archetypeIds){
                Entity card = deck.Children.FirstOrDefault(innerCard => (innerCard as Canis.attributes.ObjectAttributes)
                                                                                            .GetAttribute<Canis.utils.ids.ArchetypeID>(IronAttributes.ArchID).Value  == archID);
                if (card != null) {
                    finalCards = finalCards.Append(card).ToList();
                }
            }

            // The selection goes to the player who owns the entity passed to the constructor.
            var player = (IronPlayer)entity.OwningPlayer;

            yield return SelectionUpdater.SelectionFinished(player, Match);

            // Only this player gets target information: up to one card, none required and not
            // forced, with each card's serialized attributes sent along so the cards can be
            // revealed; the selection kind is overridden to WesterosCardAssignment.
            var selectionPlayers = new Dictionary<Canis.utils.ids.EntityID, TargetInformation[]> {
                        { player.EntityID,
                            new TargetInformation[]{new RevealEntityListTargetInformation {
                                                                ValidTargets = finalCards.Select(a => a.EntityID).ToArray(),
                                                                RevealEntities = finalCards.ToDictionary(entity => entity.EntityID, entity => new Canis.attributes.ReadOnlyAttributes((entity as Canis.attributes.ObjectAttributes).SerializeAttributes())),
                                                                NumberToSelect = 1,
                                                                MinimumToSelect = 0,
                                                                Forced = false,
                                                                TargetPrompt = new LocalizableTextVariables("IronCanis.abilities.ADanceWithDragons.ADWD_RodriktheReaderAction"),
                                                                OverrideKind = "WesterosCardAssignment",
                                                            }
                            }
                        } };

            TargetPicker<EntityIDTargetResponses> picker = new SelectTargetsFrom(selectionPlayers, Match, false, ignoreFirst:true);
            picker = (TargetPicker<EntityIDTargetResponses>) picker.WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_RodriktheReaderAction").WithContext(player);
            // RodriktheReaderAction2 receives the same entity and resolves the player's answer
            // from this picker.
            Action selectedAction = new RodriktheReaderAction2(Match, entity).Targeting(picker);
            // Send the UI to the player to make a selection
            yield return new SelectionAction(player, selectedAction, "IronCanis.abilities.ADanceWithDragons.ADWD_RodriktheReaderAbility.Opponent", Match);

        }

    }

     public class RodriktheReaderAction2 : Action
    {
        private Entity entity;

        public RodriktheReaderAction2(Match m, Entity e) : base(m)
        {
            entity = e;
        }

        public override IEnumerable<Action> execute() {
            EntityIDTargetResponses responses = context.GetTarget<EntityIDTargetResponses>();
            // With no entity ID or an empty list, which can happen because the minimum selection
            // is 0, the deck is left unchanged.
            if (responses.entityID != null)
            {
                EntityListTargetResponse info = (EntityListTargetResponse) responses.targetResponses.First();
                if (info.EntityList.Any() && Match.Entities.TryGetValue(info.EntityList.First(), out Entity chosenWesterosCard)) {
                        // The shuffle comes before the Move so the chosen card stays at position
                        // 0; in the other order the shuffle would scatter it again.
                        yield return chosenWesterosCard.Parent.Shuffle();
                        yield return new Move(chosenWesterosCard.Parent, Match, 0).Targeting(chosenWesterosCard);
                }
            }
        }

    }

    public class RodriktheReaderAction3 : Action
    {
        public RodriktheReaderAction3(Match m) : base(m)
        {
        }

        public override IEnumerable<Action> execute() {
            // Same steps as RodriktheReaderAction2, without needing an owning entity.
            EntityIDTargetResponses responses = context.GetTarget<EntityIDTargetResponses>();
            if (responses.entityID != null)
            {
                EntityListTargetResponse info = (EntityListTargetResponse) responses.targetResponses.First();
                if (info.EntityList.Any() && Match.Entities.TryGetValue(info.EntityList.First(), out Entity chosenWesterosCard)) {
                        yield return chosenWesterosCard.Parent.Shuffle();
                        yield return new Move(chosenWesterosCard.Parent, Match, 0).Targeting(chosenWesterosCard);
                }
            }
        }

    }
}
