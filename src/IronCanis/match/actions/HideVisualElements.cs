/*
 * Adds visual elements to the HiddenElements attribute of the first non-AI player in turn order.
 * No other player is changed.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using System.Linq;

namespace IronCanis.match.actions
{
    public class HideVisualElements : Action
    {
        private List<VisualElements> visuals;
        public HideVisualElements(List<VisualElements> vs, Match m) : base(m)
        {
            visuals = vs;
        }

        public override IEnumerable<Action> execute()
        {
            var match = (IronMatch)Match;

            foreach(var player in match.TurnOrderedPlayers)
            {
                if(!player.IsAI) {
                    var hiddenValues = player.GetAttributeValue(IronAttributes.HiddenElements, new List<VisualElements>());
                    // The new list is appended to the existing one without removing duplicates.
                    // Hiding an element twice leaves it listed twice.
                    var setValues = hiddenValues.Concat(visuals).ToList();
                    yield return
                        new ChangeAttribute<List<VisualElements>>(IronAttributes.HiddenElements, setValues, Match)
                            .Targeting(player);
                    // The loop stops after the first human player, even if others follow in turn
                    // order.
                    break;
                }
            }
        }
    }
}
