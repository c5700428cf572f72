/*
 * Builds one selection in which the units' owner must pick exactly count of the given units. The
 * chosen pieces go to DiscardChosenPiece, which is also given source. The picker is attached as
 * that action's target and wrapped in a SelectionAction for the owner. The tidesSkull flag changes
 * only the kind label attached to the selection.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace lib.IronCanis.match.actions
{
    /// <summary>
    /// The owner of the units chooses which count of them source kills.
    /// </summary>
    public class ChooseCombatUnitsToDiscard : Action
    {
        private const string Prompt = "IronCanis.match.actions.CombatResolution.UnitsToDestroy";
        private readonly IronPlayer source;
        private readonly IronPlayer owner;
        private readonly List<Entity> units;
        /// <summary>
        /// Used as both the number to select and the minimum, so the owner can pick neither fewer
        /// nor more than this. For count 2 from four units, exactly two must be chosen.
        /// </summary>
        private readonly int count;
        /// <summary>
        /// When true, the selection is labelled TidesOfBattleSkulls instead of UnitsToDestroy;
        /// nothing else changes.
        /// </summary>
        private readonly bool tidesSkull;

        public ChooseCombatUnitsToDiscard(IronPlayer source, IronPlayer owner, List<Entity> units, int count, Match m, bool tidesSkull = false) : base(m)
        {
            this.source = source;
            this.owner = owner;
            this.units = units;
            this.count = count;
            this.tidesSkull = tidesSkull;
        }

        public override IEnumerable<Action> execute()
        {
            // The only key is the owner's entity id, so only the owner is offered these targets.
            var choices = new Dictionary<EntityID, TargetInformation[]>
            {
                {
                    owner.EntityID,
                    new TargetInformation[]
                    {
                        new EntityListTargetInformation
                        {
                            Forced = true,
                            ValidTargets = units.Select(a => a.EntityID).ToArray(),
                            NumberToSelect = count,
                            MinimumToSelect = count,
                            TargetPrompt = new LocalizableTextVariables(Prompt),
                            OverrideKind = tidesSkull ? "TidesOfBattleSkulls" : "UnitsToDestroy"
                        }
                    }
                }
            };
            var picker = new SelectTargetsFrom(choices, Match, false, true, true)
                .WithPrompt(Prompt)
                .WithContext(owner);

            // The picker is the target of DiscardChosenPiece, so that action acts on whatever
            // units the owner picks. The second prompt key here differs from Prompt, which the
            // picker uses.
            yield return new SelectionAction(owner, new DiscardChosenPiece(Match, true, source).Targeting(picker),
                "IronCanis.match.actions.CombatResolution.OpponentUnitsToDestroy", Match);
        }
    }
}
