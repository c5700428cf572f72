/*
 * Moves every child of the discard entity into the new pile, then shuffles that pile.
 */
using Canis;
using Canis.actions;
using Canis.entities;
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.match.actions {
  public class ShuffleBackToPile : Action {
    private Entity discard;
    private Entity newPile;

    public ShuffleBackToPile(Entity discard, Entity newPile, Match m) : base(m) {
      this.discard = discard;
      this.newPile = newPile;
    }

    public override IEnumerable<Action> execute() {
      // The children are copied to a list first, so the loop does not walk the collection that the
      // moves change.
      List<Entity> toMove = discard.Children.ToList();
      foreach(var c in toMove) {
        yield return ActionDecorators.Targeting(new Move(newPile, Match), c);
      }

      yield return newPile.Shuffle();
    }
  }
}
