/*
 * Offers the owning player a look at every card in the three Westeros phase decks and lets them
 * pick at most one, passing the pick to RodriktheReaderAction3. GetInternalActions builds the card
 * list and wraps it in a reveal-style target picker addressed to that player. It then yields a
 * single SelectionAction that carries a second localization key ending in Opponent. AI evaluation
 * falls back to the base definition.
 */
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.actions.HouseActions;
using IronCanis.match.targetpickers;
using System.Collections.Generic;
using System.Linq;
using IronCanis.match.entities;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_RodriktheReaderAbility : IronAbilityDefinition
    {
        /// <summary>
        /// Shared by all instances of this ability; GetAbilityID returns this object, so identity
        /// rests on the static instance rather than on AbilityName.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "ADWD_RodriktheReaderAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_RodriktheReaderAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public ADWD_RodriktheReaderAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // The ability's parent's parent is the card entity, and its owner is the player who
            // makes the choice; the cast throws if that owner is not an IronPlayer.
            var me = (IronPlayer)Parent.Parent.OwningPlayer;
            var ip = (IronPlaymat)Match.Playmat;

            // Concatenates decks one, two and three, then GroupBy plus SelectMany puts cards
            // sharing an archetype next to each other, with groups in order of first appearance;
            // e.g. deck order A1 B1 A2 becomes A1 A2 B1. The query is deferred and is enumerated
            // twice below.
            var cards = ip.WesterosPhaseOneDeck.Children.Concat(ip.WesterosPhaseTwoDeck.Children).Concat(ip.WesterosPhaseThreeDeck.Children).GroupBy(card => card.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value).SelectMany(a => a.ToList());

            TargetPicker<EntityIDTargetResponses> selfTarget = new SelectTargetsFrom(new Dictionary<EntityID, TargetInformation[]> {
                    { me.EntityID,new TargetInformation[] {
                        new RevealEntityListTargetInformation {
                            // Every listed card is selectable; with NumberToSelect 1,
                            // MinimumToSelect 0 and Forced false the player may take one card or
                            // none. RevealEntities is keyed by EntityID, so ToDictionary throws if
                            // a card ID repeats.
                            ValidTargets = cards.Select(a => a.EntityID).ToArray(),
                            RevealEntities = cards.ToDictionary(a => a.EntityID,a => new ReadOnlyAttributes(a.SerializeAttributes())),
                            NumberToSelect=1,
                            MinimumToSelect=0,
                            Forced =false,
                            TargetPrompt = new LocalizableTextVariables("IronCanis.abilities.ADanceWithDragons.ADWD_RodriktheReaderAction"),
                            OverrideKind= "WesterosCardAssignment"
                        }
                    } }
                },Match, false, false, true);

            // WithPrompt and WithContext hand back a less specific picker type, so the result is
            // cast back to the typed picker that ActionDecorators.Targeting takes.
            selfTarget = (TargetPicker<EntityIDTargetResponses>)selfTarget.WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_RodriktheReaderAction").WithContext(me);
            var action = ActionDecorators.Targeting(new RodriktheReaderAction3(Match), selfTarget);
            // Gives the targeted action to the owning player as one selection; the key ending in
            // Opponent names separate text for this pending choice.
            yield return new SelectionAction(me, action, "IronCanis.abilities.ADanceWithDragons.ADWD_RodriktheReaderAbility.Opponent", Match);
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
