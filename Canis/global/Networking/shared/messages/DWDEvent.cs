namespace Networking.shared.messages
{
	/// <summary>Anything the match dispatches to a player.</summary>
	public abstract class DWDEvent
	{
	}
}
