namespace Canis.actions
{
	/// <summary>Announces an entity created during the game (its target); the entity is already in the match.</summary>
	public class AddEntity : Action
	{
		public AddEntity(Match m) : base(m) { }
	}
}
