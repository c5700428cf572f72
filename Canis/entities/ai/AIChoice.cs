using System.Collections.Generic;
using System.Linq;
using Canis.utils.ids;
using dwd.core.match.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;

namespace Canis.entities.ai
{
	/// <summary>A possible answer to a request, ranked; the best one is sent.</summary>
	public abstract class AIChoice
	{
		public int rank;

		public abstract void SendResponse();
	}

	/// <summary>Chooses an ability (the key of a SelectionWithTargetsRequired) and targets for it.</summary>
	public class AIChoiceSelectionWithTargets : AIChoice
	{
		readonly AbilityDefinition ability;
		readonly AIChoiceContext context;
		List<TargetResponse> targets = new List<TargetResponse>();

		public AIChoiceSelectionWithTargets(AbilityDefinition ability, AIChoiceContext context, int rank)
		{
			this.ability = ability;
			this.context = context;
			this.rank = rank;
		}

		/// <summary>The first valid targets of each of the ability's target lists.</summary>
		public void DefaultTarget()
		{
			var request = (SelectionWithTargetsRequired)context.selection;
			targets = request.TargetMap.TryGetValue(ability.EntityID, out TargetInformation[] infos) && infos != null
				? infos.OfType<EntityListTargetInformation>()
					.Select(info => (TargetResponse)new EntityListTargetResponse((info.ValidTargets ?? new EntityID[0]).Take(System.Math.Max(info.NumberToSelect, 1))))
					.ToList()
				: new List<TargetResponse>();
		}

		public override void SendResponse() => context.match.Write(new SelectionWithTargets(context.selection, ability.EntityID, targets));
	}

	/// <summary>Takes the first button of a CustomChoiceRequired.</summary>
	public class AIChoiceCustom : AIChoice
	{
		readonly AbilityDefinition ability;
		readonly AIChoiceContext context;

		public AIChoiceCustom(AbilityDefinition ability, AIChoiceContext context, int rank)
		{
			this.ability = ability;
			this.context = context;
			this.rank = rank;
		}

		public override void SendResponse() => context.match.Write(new GameCustomChoice(context.selection.GameID, 0, context.selection.Counter));
	}

	/// <summary>A target and its rank; (null, -1) means no opinion.</summary>
	public class SimpleAIChoice
	{
		public EntityID target;
		public int rank;

		public SimpleAIChoice(EntityID target, int rank)
		{
			this.target = target;
			this.rank = rank;
		}

		public bool IsDefaultChoice() => target == null && rank == -1;
	}
}
