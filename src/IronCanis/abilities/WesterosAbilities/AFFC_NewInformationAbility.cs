/*
 * Runs an effect in which each player, in IronThroneOrder, draws the top objective card. Then
 * every player who drew picks one private objective to return to the objective deck, and the deck
 * is shuffled last. The two loops run in sequence, so all draws are yielded before any selection
 * is offered. The playersWhoDrew list carries state from the first loop to the second. If the deck
 * runs out partway, players later in the order neither draw nor return a card.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;
    using System.Linq;

    using Canis.actions;
    using Canis.context;
    using Canis.entities;
    using Canis.utils.ids;

    using IronCanis.match;
    using IronCanis.match.actions;
    using IronCanis.match.entities;
    using IronCanis.match.targetpickers;
    using IronCanis.data;
    using IronCanis.data.attributes;

    using Networking.selection.messages.outgoing;
    using Networking.selection.targetinformation;

    using Utils;

    using Action = Canis.actions.Action;

    public class AFFC_NewInformationAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();

        public static string AbilityName = "AFFC_NewInformationAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFC_NewInformationAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AFFC_NewInformationAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            IronMatch im = (IronMatch)this.Match;
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;

            List<IronPlayer> playersWhoDrew = new List<IronPlayer>();

            foreach (IronPlayer player in im.IronThroneOrder())
            {
                Entity nextDeckObjective = ip.ObjectiveDeck.Children.FirstOrDefault();
                // An empty deck ends drawing for every remaining player, not only this one,
                // because break leaves the whole loop.
                if (nextDeckObjective == null) { break; }

                playersWhoDrew.Add(player);

                // A new helper is made per draw, and its Start and Stop actions bracket the move
                // yielded between them.
                SequenceHelper sh = new SequenceHelper("DrawNewObjectiveCard", this.Match);

                yield return sh.Start(player);            
                yield return new Canis.actions.Move(player.ObjectivesHand, this.Match).Targeting(nextDeckObjective);
                yield return sh.Stop(player);
            }

            foreach (IronPlayer player in playersWhoDrew)
            {
                // Only cards whose CardFrame is PrivateObjective are offered. A card without that
                // attribute is read as House and left out. The card just drawn is included if it
                // carries that frame.
                Entity[] personalObjectives = player.ObjectivesHand.Children.Where(child => child.GetAttributeValue<CardFrames>(IronAttributes.CardFrame, CardFrames.House) == CardFrames.PrivateObjective).ToArray();

                Dictionary<EntityID, TargetInformation[]> sources = new Dictionary<EntityID, TargetInformation[]>();

                // The pick is forced and takes exactly one card. Each card's serialized attributes
                // are sent as read-only data so the chooser can see them.
                RevealEntityListTargetInformation informationForPlayerEntities = new RevealEntityListTargetInformation()
                {
                    ValidTargets = personalObjectives.Select(a => a.EntityID).ToArray(),
                    RevealEntities = personalObjectives.ToDictionary(entity => entity.EntityID, entity => new Canis.attributes.ReadOnlyAttributes(entity.SerializeAttributes())),
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    OverrideKind = "NewInformation",
                    Forced = true,
                    TargetPrompt = new Canis.utils.localization.LocalizableTextVariables("IronCanis.match.actions.AFFC_NewInformationAbility"),
                };

                sources.Add(this.EntityID, ListUtil.Only<TargetInformation>(informationForPlayerEntities).ToArray());

                var playerPicker = (TargetPicker<EntityIDTargetResponses>)new SelectTargetsFrom(sources, this.Match, false, true, true).WithPrompt("IronCanis.match.actions.AFFC_NewInformationAbility").WithContext(player);

                // The picked entity is moved onto the objective deck. The last string is a
                // separate localization key from the chooser's own prompt.
                yield return new SelectionAction(
                    player,
                    new MoveStepTwoTargetTo(this.Match, ip.ObjectiveDeck).Targeting(playerPicker),
                    "IronCanis.match.actions.AFFC_NewInformationAbility.Opponent",
                    this.Match);
            }

            // The shuffle comes after every return, so the returned cards are mixed back into the
            // deck.
            yield return ip.ObjectiveDeck.Shuffle();
        }

        public override Canis.actions.CostAction Cost(Canis.Match match, Canis.context.Context context)
        {
            return new Canis.actions.NoCostAction(match);
        }
    }
}
