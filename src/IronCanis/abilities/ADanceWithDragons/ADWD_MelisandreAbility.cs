/*
 * Lets the owning player pick one card, either from their discard pile or the card this ability is
 * attached to, whose strength is no greater than the number of tokens in their power pool, and
 * passes the pick to a MelisandreAction. GetInternalActions builds the candidate list and filters
 * it by strength. When no candidate qualifies, it yields nothing. Otherwise it yields one
 * SelectionAction. In that selection every candidate is revealed, but only the qualifying ones can
 * be picked, and the player may pick none.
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
using Canis.messages;
using Canis.utils.ids;

using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using gamelib.IronCanis.entities;
using IronCanis.match.actions.HouseActions;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_MelisandreAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = nameof(ADWD_MelisandreAbility);

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_MelisandreAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        { }

        public ADWD_MelisandreAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        { }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // Parent.Parent is the card that carries this ability, and its owner is cast to
            // IronPlayer, so the owner must be an IronPlayer.
            IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;

            // The power limit is the token count. For example, 3 tokens allow targets of strength
            // 0 to 3.
            var power = player.PowerPool.Children.Count;
            // Appending the host card lets it be chosen alongside the discarded cards, even though
            // it is not in the discard pile.
            IEnumerable<Entity> candidates = player.Discard.Children.Append(Parent.Parent);
            // This is a deferred LINQ query, so Any and Select below each re-run the strength
            // filter over the candidates.
            IEnumerable<Entity> possibleTargets = candidates.Where(a => a.Strength() <= power);

            if(possibleTargets.Any())
            {
                Dictionary<EntityID, TargetInformation[]> targetOptions = new Dictionary<EntityID, TargetInformation[]>
                {
                    {
                        player.EntityID, new TargetInformation[] {
                            new RevealEntityListTargetInformation
                            {
                                // ValidTargets holds only the cards within the power limit, while
                                // RevealEntities shows every candidate. MinimumToSelect 0 with
                                // Forced false lets the player decline.
                                ValidTargets = possibleTargets.Select(a => a.EntityID).ToArray(),
                                RevealEntities = candidates.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                                NumberToSelect = 1,
                                MinimumToSelect = 0,
                                Forced = false,
                                TargetPrompt = new Canis.utils.localization.LocalizableTextVariables("IronCanis.abilities.ADanceWithDragons.ADWD_MelisandreAbility"),
                                OverrideKind = "ADWDMelisandreChoice"
                            }
                        }
                    }
                };

                // The picker is wrapped with a prompt and the player's context, then cast so that
                // MelisandreAction receives the picked entity IDs as its target.
                var choiceTargets = new SelectTargetsFrom(targetOptions, Match, false, ignoreFirst: true);
                var pickContext = (TargetPicker<EntityIDTargetResponses>)choiceTargets.WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_MelisandreAbility").WithContext(player);
                Action pickMelisandreAction = new MelisandreAction(Match, Parent.Parent).Targeting(pickContext);
                // SelectionAction hands the pick to the player, with a separate localization key
                // ending in Opponent.
                yield return new SelectionAction(player, pickMelisandreAction, loc: "IronCanis.abilities.ADanceWithDragons.ADWD_MelisandreAbility.Opponent", Match);
            }
        }

        /// <summary>
        /// The AI gets no ability-specific scoring and uses the base evaluation.
        /// </summary>
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

    }
}
