using Canis.json.events;

namespace Canis.messages.effect
{
	/// <summary>Sends an effect (a visual cue for the client) to the players.</summary>
	public class EffectPlayed : NetworkMessageEvent
	{
		public EffectMessage EffectMessage { get; set; }
	}

	public class EffectMessage
	{
	}

	public class AIDelayEffect : EffectMessage
	{
		public int DelayMagnitude;
	}

	public class PlayFXUnit : EffectMessage
	{
	}
}
