/*
 * Wraps a lambda as an action: execute calls it with the context the action has when it runs.
 */
using System;
using System.Collections.Generic;
using Canis.context;

namespace Canis.actions
{
	public class AnonymousAction : Action
	{
		readonly Func<Context, IEnumerable<Action>> body;

		public AnonymousAction(Func<Context, IEnumerable<Action>> body, Match m) : base(m)
		{
			this.body = body;
		}

		public override IEnumerable<Action> execute() => body(context);
	}
}
