/*
 * Makes the action that delivers a message to a player.
 */
using Canis.entities;
using Canis.json.events;

namespace Canis.actions
{
	public interface IMessageActionFactory
	{
		Action Create(NetworkMessageEvent message, Match m, PlayerEntity player, bool waitForResponse);
	}
}
