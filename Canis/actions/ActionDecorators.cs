using System.Collections.Generic;
using Canis.context;
using Canis.entities;
using Canis.events;
using Canis.json.events;

namespace Canis.actions
{
	public static class ActionDecorators
	{
		/// <summary>Makes the actions that deliver messages; resolved when the message is sent.</summary>
		public static IMessageActionFactory MessageActionFactory { get; set; } = new DefaultMessageActionFactory();

		public static Action Targeting(Action action, Entity target) => action.Targeting(target);

		public static Action Targeting<T>(Action action, TargetPicker<T> picker) => action.Targeting(picker);

		public static Action Until(Action action, Event evt) => action.Until(evt);

		public static Action Fire(Event evt, Match m) => evt.Fire(m);

		/// <summary>Sends to every player. The flags are for the client's game log and animations.</summary>
		public static Action Send(this NetworkMessageEvent msg, Match m, bool updateGamelog = false, bool animationBlocking = false, bool networkOnly = false)
			=> new MessageAction(msg, m, null, false);

		/// <summary>Sends to the player acting in the context (a request's chooser).</summary>
		public static Action SendTo(this NetworkMessageEvent msg, Context context, Match m, bool waitForResponse)
			=> new MessageAction(msg, m, context.Source?.OwningPlayer, waitForResponse);

		public static Action SendTo(this NetworkMessageEvent msg, Match m, PlayerEntity player, bool updateGamelog, bool animationBlocking)
			=> new MessageAction(msg, m, player, false);

		class MessageAction : Action
		{
			readonly NetworkMessageEvent msg;
			readonly PlayerEntity player;
			readonly bool waitForResponse;

			public MessageAction(NetworkMessageEvent msg, Match m, PlayerEntity player, bool waitForResponse) : base(m)
			{
				this.msg = msg;
				this.player = player;
				this.waitForResponse = waitForResponse;
			}

			public override IEnumerable<Action> execute()
			{
				yield return MessageActionFactory.Create(msg, Match, player, waitForResponse);
			}
		}
	}
}
