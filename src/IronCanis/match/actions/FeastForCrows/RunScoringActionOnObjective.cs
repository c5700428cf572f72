/*
 * Scores one objective card by running the ObjectiveScoreAction ability found on the card's first
 * child frame, provided its cost can be paid. The card comes either straight from the action's
 * target or, when directTarget is false, from the first entity in a selection response. A
 * successful run is wrapped in a ScoringObjective sequence carrying the card's ID. A private
 * objective is then moved to its owner's ScoredObjectives. Succeeded is set from the
 * ability-and-cost check.
 */
using IronCanis.abilities;
using IronCanis.data.attributes;
using IronCanis.data;
using IronCanis.match.entities;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.actions;
using System.Linq;
using Networking.selection.messages.outgoing;
using Canis.utils.ids;

namespace IronCanis.match.actions.FeastForCrows
{
    public class RunScoringActionOnObjective : Action
    {
        /// <summary>
        /// True when the target is the card entity itself; false when the target is an
        /// EntityIDTargetResponses from a picker.
        /// </summary>
        private readonly bool directTarget;
        public RunScoringActionOnObjective(Match m, bool directTarget=false) : base(m)
        {
            this.directTarget = directTarget;
        }

        public override System.Collections.Generic.IEnumerable<Action> execute()
        {
            Entity card;

            if (directTarget){
                card = this.context.Target;
            }else{
                card = GetSecondSelectionTarget();
                // With no chosen card the action ends at once, leaving Succeeded untouched.
                if (card == null){ yield break; }
            }

            IronObjectiveAbilityDefinition ability = null;
            Entity frame = card.Children.FirstOrDefault();
            if(frame != null && frame.Children.Any()){
                Entity definition = frame.Children.Find(ab => {
                                return (ab as ObjectAttributes)
                                                            .GetAttributeValue<HouseCardAbilities>(IronAttributes.HouseAbilityType, HouseCardAbilities.None) == HouseCardAbilities.ObjectiveScoreAction;
                            });
                if (definition != null){ ability = (IronObjectiveAbilityDefinition) definition; }

            }

            bool abilityRan = this.Succeeded = ability != null && ability.Cost(Match, this.context).CanBePaid(this.context);
            if (abilityRan) {

                SequenceHelper sh = new SequenceHelper("ScoringObjective", Match);
                sh.Has<EntityID>(IronAttributes.ScoredCard, card.EntityID);
                yield return sh.Start();
                
                foreach (Action action in ability.Action(Match, this.context)) { yield return action; }

                CardFrames? cardFrameType = (card as ObjectAttributes).GetAttribute<CardFrames?>(IronAttributes.CardFrame).Value;
                // Public objectives stay where they are after scoring; only private ones move to
                // the ScoredObjectives of the player owning the card's parent.
                if (cardFrameType == CardFrames.PrivateObjective) {
                    yield return new Move((card.Parent.OwningPlayer as IronPlayer).ScoredObjectives, Match, -1)
                        .Targeting(card);
                }

                yield return sh.Stop();
            }
        }

        private Entity GetSecondSelectionTarget(){
            // Returns null when the response has no entity ID, its first response lists no entity,
            // or the listed ID is not in Match.Entities; only the first listed entity is used.
            EntityIDTargetResponses responses = context.GetTarget<EntityIDTargetResponses>();
            if (responses.entityID != null)
            {
                Networking.selection.targetresponse.EntityListTargetResponse info = (Networking.selection.targetresponse.EntityListTargetResponse) responses.targetResponses.First();
                if (info.EntityList.Any() && Match.Entities.TryGetValue(info.EntityList.First(), out Entity chosenCard)) {
                    return chosenCard;
                }
            }

            return null;
        }
    }
}
