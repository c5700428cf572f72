using System.Collections.Generic;
using Canis.entities;

namespace Canis.actions
{
	/// <summary>Registers that a reply from the player is expected under the counter; does not wait.</summary>
	public class ParallelResponseAction : Action
	{
		readonly PlayerEntity player;
		readonly int counter;

		public ParallelResponseAction(PlayerEntity player, int counter, Match m) : base(m)
		{
			this.player = player;
			this.counter = counter;
		}

		public override IEnumerable<Action> execute()
		{
			Match.ExpectResponse(counter, player);
			yield break;
		}
	}

	/// <summary>Registers the expected reply and blocks the thread until it has come.</summary>
	public class WaitForResponseAction : Action
	{
		readonly PlayerEntity player;
		readonly int counter;

		public WaitForResponseAction(PlayerEntity player, int counter, Match m) : base(m)
		{
			this.player = player;
			this.counter = counter;
		}

		public override IEnumerable<Action> execute()
		{
			Match.ExpectResponse(counter, player);
			while (Match.HasPendingResponse(counter))
				yield return null;
		}
	}

	/// <summary>Blocks the thread once, until it is run again (a reply came, or the server changed whose turn it is);
	/// the caller's loop checks again what it waits for.</summary>
	public class WaitForParallelResponse : Action
	{
		public WaitForParallelResponse(Match m) : base(m) { }

		public override IEnumerable<Action> execute()
		{
			yield return null;
		}
	}
}
