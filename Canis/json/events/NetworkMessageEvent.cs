using Networking.shared.messages;

namespace Canis.json.events
{
	/// <summary>A message the match sends: a GameMessage or an EffectPlayed.</summary>
	public abstract class NetworkMessageEvent : DWDEvent
	{
	}
}
