/*
 * Removes the listed visual elements from the hidden-elements attribute of the first non-AI player
 * in turn order, and tells the client about each removal. The attribute update and one event per
 * listed element are yielded inside a "RemovingHiddenElements" sequence.
 */
namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using Canis.events;
    using data;
    using data.attributes;
    using match.entities;
    
    /// <summary>
    /// Remove the given visual elements from the hidden elements of the first human player.
    /// </summary>
    public class RemoveHiddenElements : Action {
        private List<VisualElements> visuals;
        
        public RemoveHiddenElements(List<VisualElements> vs, Match m) 
                : base(m) {
            visuals = vs;
        }
        
        public override IEnumerable<Action> execute() {
            // Players are scanned in turn order. The break after the first human player means at
            // most one player is ever updated.
            ReadOnlyCollection<IronPlayer> players = ((IronMatch)this.Match).TurnOrderedPlayers;
            foreach (IronPlayer player in players) {
                if (!player.IsAI) {
                    // A missing attribute falls back to an empty list. The stored list stays
                    // empty, but the events below still fire.
                    List<VisualElements> hiddenElements = player.GetAttributeValue(IronAttributes.HiddenElements, new List<VisualElements>());
                    // Drops every hidden element that appears in visuals, including duplicates,
                    // and keeps the rest in order. For example, hidden [A, B, C] with visuals [B]
                    // becomes [A, C].
                    IEnumerable<VisualElements> filteredList = hiddenElements.Where((VisualElements a) => { return !visuals.Contains(a); });
                    
                    // Send Event to Client
                    SequenceHelper sh = new SequenceHelper("RemovingHiddenElements", this.Match);
                    yield return sh.Start();
                    yield return this.Targeting(new ChangeAttribute<List<VisualElements>>
                                                (IronAttributes.HiddenElements, filteredList.ToList(), this.Match), player);
                    foreach (VisualElements visual in visuals) {
                        // One event fires for every requested element, even one that was not
                        // hidden. Its name is "RemoveVisualElement_" followed by the enum value's
                        // name.
                        yield return this.Fire(new Event("RemoveVisualElement_" + visual), this.Match);
                    }
                    yield return sh.Stop();
                    
                    break;
                }
            }
        }
    }
}
