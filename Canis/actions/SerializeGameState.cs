/*
 * Holds a playmat and a list of accounts and builds a SerializedGameState from them on demand;
 * running the action does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.entities;
using Canis.utils.ids;

namespace Canis.actions
{
	/// <summary>Takes a snapshot of the entity tree under the playmat.</summary>
	public class SerializeGameState : Action
	{
		readonly Entity playmat;
		readonly IEnumerable<AccountID> accounts;

		public SerializeGameState(Entity playmat, IEnumerable<AccountID> accounts, Match m) : base(m)
		{
			this.playmat = playmat;
			this.accounts = accounts;
		}

		/// <summary>
		/// Serializes the playmat at the time of the call, and copies the accounts into a new list.
		/// </summary>
		public SerializedGameState GetState() => new SerializedGameState { Entities = playmat.Serialize(), Accounts = accounts.ToList() };
	}
}
