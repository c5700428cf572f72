/*
 * An action whose execute yields nothing, so it ends at once.
 */
namespace Canis.actions
{
	public class NoopAction : Action
	{
		public NoopAction(Match m) : base(m) { }
	}
}
