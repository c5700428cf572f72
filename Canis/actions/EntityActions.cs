using System.Collections.Generic;
using Canis.entities;

namespace Canis.actions
{
	public static class EntityActions
	{
		/// <summary>Shuffles the entity's children in place with Match.SelectionRandom, which the rules draw from (the
		/// decks, IronPlaymat.PopulateDeck) and the AI's Match.Random doesn't touch: a replay shuffles alike.</summary>
		public static Action Shuffle(this Entity pile) => new AnonymousAction(_ => shuffle(pile), pile.Match);

		static IEnumerable<Action> shuffle(Entity pile)
		{
			List<Entity> children = pile.Children;
			for (int i = children.Count - 1; i > 0; i--)
			{
				int j = pile.Match.SelectionRandom.Next(i + 1);
				(children[i], children[j]) = (children[j], children[i]);
			}
			yield break;
		}
	}
}
