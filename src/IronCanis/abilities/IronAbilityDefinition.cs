/*
 * Defines an ability base whose execution is a chain of delegation: Run yields everything from
 * Action, which yields everything from GetInternalActions, so subclasses supply behaviour by
 * overriding that last hook. Cost is always a NoCostAction, and the AI side gets a targets
 * selection from BuildSelection and a weighted choice from Evaluate.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils.ids;
using Networking.selection.messages;
using Networking.selection.targetinformation;


namespace IronCanis.abilities
{
    public  abstract class IronAbilityDefinition : AbilityDefinition
    {
        public virtual string InternalAbilityName { get; protected set; }

        public IronAbilityDefinition(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {

        }

        public IronAbilityDefinition(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {

        }
        
        public virtual IEnumerable<Action>  GetEffects(Match match, Context context){return null;}
        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }

        public virtual IEnumerable<Action> Run(Match match, Context context)
        {
            foreach (Action action in Action(match, context))
            {
                yield return action;
            }
        }

        public virtual IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            return null;
        }

        /// <summary>
        /// Enumerates GetInternalActions directly, so any subclass that gets run must override it
        /// to return a non-null sequence.
        /// </summary>
        public override IEnumerable<Action> Action(Match match, Context context)
        {
            foreach (Action action in GetInternalActions(match, context))
            {
                yield return action;
            }
        }

        public virtual SelectionWithTargetsRequired BuildSelection(AIChoiceContext context)
        {
            Dictionary<EntityID, TargetInformation[]> map = new Dictionary<EntityID, TargetInformation[]>();
            // The map holds a single entry keyed by this ability's own EntityID, with the targets
            // from the match and the AI's offline context materialised into an array.
            map[EntityID] = Targets(context.match, context.offlineContext).ToArray();
            return new SelectionWithTargetsRequired()
            {
                TargetMap = map,
                SourceID = EntityID,
                TargetType = GetAbilityKind()
            };
        }

        public virtual AIChoice Evaluate(AIChoiceContext context)
        {
            // A targets selection gets a weight-1 choice with its default target already picked, a
            // custom choice gets a weight-1 custom choice, and any other selection kind yields
            // null.
            if (context.selection is SelectionWithTargetsRequired)
            {
                AIChoiceSelectionWithTargets targets = new AIChoiceSelectionWithTargets(this, context, 1 /*default weight*/);
                targets.DefaultTarget();
                return targets;
            }
            if (context.selection is CustomChoiceRequired)
                return new AIChoiceCustom(this, context, 1);

            return null;
        }
    }
}
