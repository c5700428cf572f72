using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.entities;
namespace IronCanis.match.actions;
using Action=Canis.actions.Action;



public class MoveUnitAfterPickingDest : Canis.actions.Action
{
	Entity ourUnitToMove;
	public MoveUnitAfterPickingDest(Entity ourUnitToMove, Match m) : base(m)
	{
		this.ourUnitToMove = ourUnitToMove;
	}
	/// <summary>
	/// Iterator body: Target is read only when the sequence is enumerated, so the destination must
	/// already be chosen then.
	/// </summary>
	public override IEnumerable<Canis.actions.Action> execute()
	{
		// context.target would be the already-decorated destination that the unit will move to.
		Entity actualUnitDestination = context.Target;
		yield return new MoveToDest(ourUnitToMove, actualUnitDestination, Match);
	}
}
