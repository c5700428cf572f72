/*
 * Base type for game messages, each carrying the id of its game.
 */
using Canis.json.events;
using Canis.utils.ids;

namespace Canis.messages
{
	public abstract class GameMessage : NetworkMessageEvent
	{
		public GameID GameID { get; set; }
	}
}
