/*
 * Resolves a wildling outcome for the target player. It excludes that player from wildling bidding
 * and discards the top wildling card, refilling the deck from the discard if that empties it. It
 * then announces the player's house in a "PreemptiveRaidWin" sequence, sets the wildling index to
 * 3 and runs a wildling attack. The bidding exclusion is set before the attack and reset to an
 * empty list after it, so it covers only that attack. No cost is charged.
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
using IronCanis.networking.messages.effect;
using IronCanis.match.targetpickers;
using Canis.utils.localization;
using Networking;
using System;
using IronCanis.match;
using Action = Canis.actions.Action;

namespace IronCanis.abilities.WesterosAbilities
{

	public class PreemptiveRaidAbility0 : IronAbilityDefinition
	{

		public static AbilityID AbilityID = new AbilityID();
		public static string AbilityName = "PreemptiveRaidAbility0";

		public override AbilityID GetAbilityID()
		{
			return AbilityID;
		}

		public PreemptiveRaidAbility0(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
		}

		public PreemptiveRaidAbility0(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
		{
		}

		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
			IronPlayer player = context.Target as IronPlayer;
			IronPlaymat ip = Match.Playmat as IronPlaymat;

			// The wildling deck must hold at least one card here, because First throws
			// InvalidOperationException on an empty sequence.
			Entity wildlingCard = ip.WildlingDeck.Children.First();


			// Replaces the whole list with just this player rather than adding to it.
			yield return ActionDecorators.Targeting(
				new ChangeAttribute<List<AccountID>>(IronAttributes.FilteredFromWildlingBidding, new List<AccountID>() { player.AccountID }, Match),
				Match.Playmat);

			yield return ActionDecorators.Targeting(new Move(ip.WildlingDiscard, Match),
					wildlingCard);
			// Refills the deck from the discard once no wildling cards remain in it.
			if (!ip.WildlingDeck.Children.Any())
			{
				yield return new ShuffleBackToPile(ip.WildlingDiscard, ip.WildlingDeck, Match);
			}

			FamilyHouses house = player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

			SequenceHelper sh = new SequenceHelper("PreemptiveRaidWin", Match);
			var variables = new TextVariables()
				.WithObject("[house]", house.ToString());

			var descriptionVariables = new LocalizableTextVariables("IronCanis.abilities.WesterosAbilities.PreemptiveRaidAbility0", variables);

			sh.Has(IronAttributes.Description, descriptionVariables);
			sh.Has(IronAttributes.House, house);

			// Nothing runs between Start and Stop; the sequence only carries the house text and
			// the House attribute for display.
			yield return sh.Start();
			yield return sh.Stop();

			yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.WildlingIndex, 3, Match), Match.Playmat);
			yield return new WildlingAttack(Match);
			// Resets the exclusion list to empty after the attack is yielded, leaving no player
			// filtered.
			yield return ActionDecorators.Targeting(new ChangeAttribute<List<AccountID>>(IronAttributes.FilteredFromWildlingBidding, new List<AccountID>(), Match), Match.Playmat);
		}

		public override CostAction Cost(Match match, Context context)
		{
			return new NoCostAction(match);
		}
	}
}
