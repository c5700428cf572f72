/*
 * Runs a two-stage swap of private objectives. In the first stage every player, in
 * IronThroneOrder, gets a forced pick of one private objective from their hand. These picks move
 * to the objective display area together through one SimultaneousAction, not one after another.
 * The area is then shuffled. In the second stage each player, in the same order, takes one card
 * from the area into their objectives hand, one selection at a time. The first stage's per-player
 * moves are collected in the actions list and handed over as a group.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;
    using System.Linq;

    using Canis.actions;
    using Canis.attributes;
    using Canis.context;
    using Canis.entities;
    using Canis.utils.ids;
    using Canis.utils.localization;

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

    public class AFFC_ShiftingAmbitionsAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AFFC_ShiftingAmbitionsAbility";

        private const string Prompt = "IronCanis.match.actions.AFFC_ShiftingAmbitionsAbility";
        private const string OpponentPrompt = "IronCanis.match.actions.AFFC_ShiftingAmbitionsAbility.Opponent";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFC_ShiftingAmbitionsAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AFFC_ShiftingAmbitionsAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            IronMatch im = (IronMatch)this.Match;
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;

            // Each player's move is stored as an enumerator instead of being yielded, so all of
            // them can be passed to the SimultaneousAction below.
            List<IEnumerator<Action>> actions = new List<IEnumerator<Action>>();

            foreach (IronPlayer player in im.IronThroneOrder())
            {
                #region selection source for player to pick 1 of their private objective cards
                // Only PrivateObjective-framed cards are offered. A card with no CardFrame
                // attribute is read as House and excluded.
                Entity[] personalObjectives = player.ObjectivesHand.Children.Where(child => child.GetAttributeValue<CardFrames>(IronAttributes.CardFrame, CardFrames.House) == CardFrames.PrivateObjective).ToArray();

                Dictionary<EntityID, TargetInformation[]> sources = new Dictionary<EntityID, TargetInformation[]>();

                RevealEntityListTargetInformation informationForPlayerEntities = new RevealEntityListTargetInformation()
                {
                    ValidTargets = personalObjectives.Select(a => a.EntityID).ToArray(),
                    RevealEntities = personalObjectives.ToDictionary(entity => entity.EntityID, entity => new Canis.attributes.ReadOnlyAttributes(entity.SerializeAttributes())),
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    OverrideKind = "ShiftingAmbitions",
                    Forced = true,
                    TargetPrompt = new Canis.utils.localization.LocalizableTextVariables(Prompt),
                };

                sources.Add(this.EntityID, ListUtil.Only<TargetInformation>(informationForPlayerEntities).ToArray());
                #endregion

                var playerPicker = (TargetPicker<EntityIDTargetResponses>)new SelectTargetsFrom(sources, this.Match, false, true, true).WithPrompt(Prompt).WithContext(player);

                // Only the enumerator is kept here. The move is driven through the
                // SimultaneousAction yielded after the loop.
                IEnumerator<Action> act = new MoveStepTwoTargetTo(this.Match, ip.ObjectiveDisplayArea, true, player).Targeting(playerPicker).GetEnumerator();
                
                actions.Add(act);
            }

            // Maps each player's account to the opponent prompt, with its [player] variable set to
            // that same player's Name text. ToDictionary requires the account IDs to be distinct.
            Dictionary<AccountID, LocalizableTextVariables> localization = im.IronThroneOrder().ToDictionary(a => a.AccountID, a =>
            {
                TextVariables vars = new TextVariables().WithObject("[player]", a.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
                return new LocalizableTextVariables(AFFC_ShiftingAmbitionsAbility.OpponentPrompt, vars);
            });
            // Selections are switched on for all players in one action before the simultaneous
            // moves. The second stage instead wraps each pick in its own SelectionAction.
            yield return new TurnOnSelections(AFFC_ShiftingAmbitionsAbility.OpponentPrompt, im, im.IronThroneOrder(), localization);
            yield return new SimultaneousAction(actions, im);

            // shuffle the objective area
            yield return ip.ObjectiveDisplayArea.Shuffle();

            // The second stage starts only after the shuffle and handles one player per pass, in
            // the same order as before.
            foreach (IronPlayer player in im.IronThroneOrder())
            {
                // allow the player to choose from the area
                Dictionary<EntityID, TargetInformation[]> sources = new Dictionary<EntityID, TargetInformation[]>();

                // The area's children are read fresh on each pass. ValidTargets is then a snapshot
                // of that list, taken as ToArray runs.
                List<Entity> picks = ip.ObjectiveDisplayArea.Children;

                RevealEntityListTargetInformation informationForPlayerEntities = new RevealEntityListTargetInformation()
                {
                    ValidTargets = picks.Select(a => a.EntityID).ToArray(),
                    RevealEntities = picks.ToDictionary(entity => entity.EntityID, entity => new Canis.attributes.ReadOnlyAttributes(entity.SerializeAttributes())),
                    NumberToSelect = 1,
                    MinimumToSelect = 1,
                    OverrideKind = "ShiftingAmbitions",
                    Forced = true,
                    TargetPrompt = new Canis.utils.localization.LocalizableTextVariables("IronCanis.match.actions.AFFC_ShiftingAmbitionsAbility.Prompt2"),
                };

                // The array is built directly here, where the first stage used ListUtil.Only. Both
                // hold the single entry.
                sources.Add(this.EntityID, new TargetInformation[] { informationForPlayerEntities });

                var playerPicker = (TargetPicker<EntityIDTargetResponses>)new SelectTargetsFrom(sources, this.Match, false, true, true).WithPrompt("IronCanis.match.actions.AFFC_ShiftingAmbitionsAbility.Prompt2").WithContext(player);

                // The chosen card goes to this player's objectives hand, so a player may take back
                // their own card or one another player put in.
                yield return new SelectionAction(
                    player,
                    new MoveStepTwoTargetTo(this.Match, player.ObjectivesHand).Targeting(playerPicker),
                    AFFC_ShiftingAmbitionsAbility.OpponentPrompt,
                    this.Match);
            }
        }

        public override Canis.actions.CostAction Cost(Canis.Match match, Canis.context.Context context)
        {
            return new Canis.actions.NoCostAction(match);
        }
    }
}
