/*
 * When the owning player holds at least two power tokens, offers them any one card from every
 * player's discard pile and passes the pick to a QyburnAction. Candidates are gathered by walking
 * players in turn order, so the owner's own discard pile is included. Every gathered card is both
 * revealed and selectable, and the player may pick none. Nothing is yielded with fewer than two
 * tokens or when all discard piles are empty.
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
using IronCanis.match.actions.HouseActions;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_QyburnAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = nameof(ADWD_QyburnAbility);

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_QyburnAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{}

		public ADWD_QyburnAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;

            // The threshold is two tokens, so a player with one token gets no choice at all.
            if(player.PowerPool.Children.Count >= 2)
            {
                List<Entity> possibleTargets = new List<Entity>();

                // Match is cast to IronMatch to reach TurnOrderedPlayers, so the ability needs an
                // IronMatch.
                foreach(IronPlayer p in ((IronMatch)Match).TurnOrderedPlayers)
                {
                    possibleTargets.AddRange(p.Discard.Children);
                }

                // Even with enough tokens, empty discard piles everywhere skip the selection.
                if(possibleTargets.Any())
                {
                    Dictionary<EntityID, TargetInformation[]> targetOptions = new Dictionary<EntityID, TargetInformation[]>
                    {
                        {
                            player.EntityID, new TargetInformation[] {
                                new RevealEntityListTargetInformation
                                {
                                    // Unlike Melisandre's list, ValidTargets and RevealEntities
                                    // come from the same list, so every revealed card can be
                                    // picked. MinimumToSelect 0 with Forced false allows
                                    // declining.
                                    ValidTargets = possibleTargets.Select(a => a.EntityID).ToArray(),
                                    RevealEntities = possibleTargets.ToDictionary(entity => entity.EntityID, entity => new ReadOnlyAttributes(entity.SerializeAttributes())),
                                    NumberToSelect = 1,
                                    MinimumToSelect = 0,
                                    Forced = false,
                                    OverrideKind = "QyburnDiscardChoice",
                                    TargetPrompt = new Canis.utils.localization.LocalizableTextVariables("IronCanis.abilities.ADanceWithDragons.ADWD_QyburnAbility")
                                }
                            }
                        }
                    };

                    // The picker is wrapped with a prompt and the player's context, then cast so
                    // that QyburnAction receives the picked entity IDs.
                    var choiceTargets = new SelectTargetsFrom(targetOptions, Match, false, ignoreFirst: true);
                    var pickContext = (TargetPicker<EntityIDTargetResponses>)choiceTargets.WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_QyburnAbility").WithContext(player);
                    Action pickQyburnAction = new QyburnAction(Match, Parent.Parent).Targeting(pickContext);
                    // SelectionAction hands the pick to the player, with a separate localization
                    // key ending in Opponent.
                    yield return new SelectionAction(player, pickQyburnAction, loc: $"IronCanis.abilities.ADanceWithDragons.ADWD_QyburnAbility.Opponent", Match);
                }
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
