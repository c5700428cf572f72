using Canis.entities;

namespace Canis.triggers
{
	/// <summary>An entity that reacts to the game; the game registers none.</summary>
	public abstract class TriggerDefinition : Entity
	{
		protected TriggerDefinition(Match m, string name) : base(m, name) { }
	}
}
