/*
 * Answers a player's selection requests automatically with random valid replies, drawing from the
 * match's Random and writing each reply to the match. SelectFrom hands a request to
 * DefaultRandomChoice, which branches on its kind: a targeted request gets a random key plus
 * random targets from RandomTargets, a button request a random index, and a number request a value
 * from 0 to amount.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Canis.actions;
using Canis.entities.ai;
using Canis.utils.ids;
using dwd.core.match.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;

namespace Canis.entities
{
	/// <summary>How a player answers requests when the computer plays it.</summary>
	public partial class PlayerEntity
	{
		public virtual IEnumerator SelectFrom(SelectionMessage selection, Match match)
		{
			DefaultRandomChoice(selection, new AIChoiceContext(match, selection));
			yield break;
		}

		public virtual Action GetPlayerPreAIDecisionAction(SelectionMessage selection) => new NoopAction(Match);

		/// <summary>Writes a random valid reply (drawn from Match.Random, as the AI profiles draw) to the framework's request kinds.</summary>
		public virtual void DefaultRandomChoice(SelectionMessage selection, AIChoiceContext context)
		{
			System.Random random = context.match.Random;
			switch (selection)
			{
				case SelectionWithTargetsRequired swtr:
					// Sends an empty reply when there is nothing to pick, or when the request
					// isn't forced and the draw is 0: with 3 keys, Next(4) gives 0 one time in
					// four.
					if (swtr.TargetMap == null || swtr.TargetMap.Count == 0 || !swtr.Forced && random.Next(swtr.TargetMap.Count + 1) == 0)
					{
						context.match.Write(new SelectionWithTargets(swtr, null, new List<TargetResponse>()));
						return;
					}
					var pair = swtr.TargetMap.ElementAt(random.Next(swtr.TargetMap.Count));
					var responses = (pair.Value ?? new TargetInformation[0]).OfType<EntityListTargetInformation>()
						.Select(info => new EntityListTargetResponse(RandomTargets(info, random)));
					context.match.Write(new SelectionWithTargets(swtr, pair.Key, responses.ToList()));
					return;
				case CustomChoiceRequired custom:
					context.match.Write(new GameCustomChoice(custom.GameID, random.Next(custom.Buttons.Count()), custom.Counter));
					return;
				case IntChoiceRequired intChoice:
					context.match.Write(new GameCustomChoice(intChoice.GameID, random.Next(intChoice.amount + 1), intChoice.Counter));
					return;
			}
		}

		static List<EntityID> RandomTargets(EntityListTargetInformation info, System.Random random)
		{
			List<EntityID> valid = (info.ValidTargets ?? new EntityID[0]).ToList();
			// Clamps NumberToSelect between the minimum (at least 1, at most the number of
			// targets) and the target count; e.g. 5 targets with both fields 0 give 1, and no
			// targets give 0.
			int count = System.Math.Clamp(info.NumberToSelect, System.Math.Min(System.Math.Max(info.MinimumToSelect, 1), valid.Count), valid.Count);
			for (int i = 0; i < count; i++)
			{
				// A partial Fisher–Yates shuffle: each of the first count slots takes a uniform
				// pick from the slots not yet filled.
				int j = i + random.Next(valid.Count - i);
				(valid[i], valid[j]) = (valid[j], valid[i]);
			}
			return valid.Take(count).ToList();
		}
	}
}
