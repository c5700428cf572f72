/*
 * Base for a card ability that is itself an entity. It is built either new, with an optional
 * owner, or from a serialized entity. Subclasses supply the ability id and may override Cost,
 * Action and Targets, which by default mean no cost, no actions and no targets. The static helpers
 * forward to the Action decorators so that subclass code can call them directly.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.actions;
using Canis.context;
using Canis.events;
using Canis.messages;
using Canis.utils.ids;
using Networking.selection.targetinformation;

namespace Canis.entities
{
	/// <summary>An ability of a card; rules code runs its Action when the card's moment comes.</summary>
	public abstract class AbilityDefinition : Entity
	{
		protected AbilityDefinition(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name)
		{
			// The property setter also writes the owner's id into CoreAttributes.OwnerID, and a
			// null owner writes null.
			OwningPlayer = owningPlayer;
		}

		protected AbilityDefinition(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) { }

		public abstract AbilityID GetAbilityID();

		public virtual CostAction Cost(Match match, Context context) => new NoCostAction(match);

		public virtual IEnumerable<Action> Action(Match match, Context context) => Enumerable.Empty<Action>();

		/// <summary>What a player may choose when using the ability.</summary>
		public virtual IEnumerable<TargetInformation> Targets(Match match, Context context) => Enumerable.Empty<TargetInformation>();

		/// <summary>
		/// This is the runtime type of the concrete subclass, not AbilityDefinition.
		/// </summary>
		public string GetAbilityKind() => GetType().Name;

		protected static Action Targeting(Action action, Entity target) => action.Targeting(target);

		protected static Action Targeting<T>(Action action, TargetPicker<T> picker) => action.Targeting(picker);

		protected static Action Until(Action action, Event evt) => action.Until(evt);
	}
}
