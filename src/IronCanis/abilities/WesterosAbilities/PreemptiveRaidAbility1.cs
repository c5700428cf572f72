/*
 * Offers the target player a choice between DestroyUnits with a count of 2 and moving on a track.
 * Only the tracks where the player sits at their lowest spot among IronThroneSpot, FiefdomSpot and
 * KingsCourtSpot become options. Each such option moves the player to that spot plus 2, capped at
 * player count minus one. The actions and their labels are gathered in parallel lists and wrapped
 * in one custom-choice selection sent to that player. No cost is charged.
 */
#pragma warning disable IDE1006
#pragma warning disable IDE0051
#pragma warning disable IDE0052
using System.Collections.Generic;
using System.Linq;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.events;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Canis.messages.effect;
using Canis.messages;
using Canis.json.events;
using Canis.utils.ids;
using Canis.context.targetpickers;
using Canis.utils.localization;
using System;
using IronCanis.match;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities
{

	public class PreemptiveRaidAbility1 : IronAbilityDefinition
	{

		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = "PreemptiveRaidAbility1";

		public override AbilityID GetAbilityID()
		{
			return AbilityID;
		}

		public PreemptiveRaidAbility1(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		}

		public PreemptiveRaidAbility1(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			IronPlayer player = context.Target as IronPlayer;
			IronPlaymat ip = Match.Playmat as IronPlaymat;

			FamilyHouses house = player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

			// choice and optionName are index-aligned, since entry i of each describes the same
			// option, so they must always be added together.
			List<Action> choice = new List<Action>();
			List<LocalizableText> optionName = new List<LocalizableText>();

			//Destroy Units
			choice.Add(new DestroyUnits(Match, 2, player));
			optionName.Add(new LocalizableText("IronCanis.abilities.WesterosAbilities.PreemptiveRaidAbility1.DestroyUnits"));

			//Advance on Other Tracks
			AttributeDefinition<int?>[] attributeTrackArray = { IronAttributes.IronThroneSpot, IronAttributes.FiefdomSpot, IronAttributes.KingsCourtSpot };
			// OrderBy is stable, so tied tracks keep array order, and unset spots count as 0. The
			// query is lazy and is evaluated again by First and by the foreach.
			var trackIndex = attributeTrackArray.OrderBy((track) => player.GetAttributeValue(track, 0));
			// The lowest spot. For example, IronThrone 1, Fiefdom 4 and KingsCourt 1 give 1.
			int minimumVPTrackIndex = player.GetAttributeValue(trackIndex.First(), 0);

			foreach (var track in trackIndex)
			{
				// Every tied track adds its own option. In the example, IronThrone and KingsCourt
				// both qualify, which makes three options in all.
				if (player.GetAttributeValue(track, 0) == minimumVPTrackIndex)
				{
					// Fiefdom is the default; the other two tracks override it below.
					Tracks trackType = Tracks.Fiefdom;

					if (track == IronAttributes.IronThroneSpot)
					{
						trackType = Tracks.IronThrone;
					}
					else if (track == IronAttributes.KingsCourtSpot)
					{
						trackType = Tracks.KingsCourt;
					}

					int playerCnt = (Match as IronMatch).TurnOrderedPlayers.Count;
					// The target is min(playerCnt - 1, lowest + 2). With 6 players, a lowest spot
					// of 1 gives 3, and a lowest spot of 4 gives 5.
					choice.Add(new ChangePositionOnTrack(player, trackType, Math.Min(playerCnt - 1, minimumVPTrackIndex + 2), Match, Parent.Parent));
					// The label key ends with the enum name of the track.
					optionName.Add(new LocalizableText("IronCanis.abilities.WesterosAbilities.PreemptiveRaidAbility1." + trackType));
				}
			}

			// The picker shows the labels, and CustomChoiceActions holds the matching actions in
			// the same order.
			Action optionPick = ActionDecorators.Targeting(new CustomChoiceActions(Match, choice.ToArray()),
				new SelectedCustomChoice(Match, optionName.ToArray()).WithPrompt("IronCanis.abilities.WesterosAbilities.PreemptiveRaidAbility1").WithKind("CustomChoicePick")).WithContext(player);

			yield return new SelectionAction(player, optionPick, "IronCanis.abilities.WesterosAbilities.OpponentPreemptiveRaidAbility1", Match);

		}

		public override CostAction Cost(Match match, Context context)
		{
			return new NoCostAction(match);
		}
	}
}
