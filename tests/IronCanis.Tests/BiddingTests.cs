/*
 * Drives one bidding round on the Iron Throne track alone, with every seat answering from the
 * console through Write. The OnMessage hook captures each selection request with its account. Each
 * seat's custom choice is answered with its bid, and the two equal bids then raise a reorder
 * request, which is settled by hand. The test checks the new track order, the throne token's new
 * holder, and that each power pool shrank by exactly that seat's bid.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.messages.sequence;
using Canis.utils.ids;
using dwd.core.match.messages.outgoing;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.networking.messages;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using Xunit;

namespace IronCanis.Tests
{
	public class BiddingTests
	{
		[Fact]
		public void AClashOfKingsPaysTheBidsAndOrdersTheTrackWithTheOldHolderBreakingTheTie()
		{
			// Three console seats bid on the Iron Throne alone: its holder 1, the two others 3 each.
			var initData = new IronMatchInitData(new GameID(1)) { tracksToBidOn = new List<Tracks> { Tracks.IronThrone }, ironPlayers = new List<IronPlayerMatchInitData>() };
			for (int seat = 0; seat < 3; seat++)
				initData.ironPlayers.Add(new IronPlayerMatchInitData("Seat" + seat, new AccountID(seat + 1)));
			var match = new IronMatch(1);
			var requests = new List<(AccountID account, SelectionMessage request)>();
			match.OnMessage = (account, message) =>
			{
				if (message is SequenceMessage { Message: SelectionMessage request })
					requests.Add((account, request));
			};
			match.Configure(initData, null);
			var ip = match.IronPlaymat;
			// Sorting by the current Iron Throne index puts the present holder at index 0, so the
			// 3–3 tie falls between the two other seats.
			var throne = match.TurnOrderedPlayers.OrderBy(p => ip.GetIronThroneIndex(p.House())).ToList();
			var (holder, second, third) = (throne[0], throne[1], throne[2]);
			var bids = new Dictionary<AccountID, int> { [holder.AccountID] = 1, [second.AccountID] = 3, [third.AccountID] = 3 };
			var power = match.TurnOrderedPlayers.ToDictionary(p => p.AccountID, p => p.PowerPool.Children.Count);

			match.Run("match", new BidOnTracks(match));
			// The requests are copied first, so the loop reads a fixed set even if answering adds
			// new requests to the list.
			foreach (var (account, request) in requests.ToList())
				match.Write(new GameCustomChoice(request.GameID, bids[account], request.Counter));
			match.GetThread("match").Run();
			var tie = Assert.IsType<ReorderTargetsRequired>(requests.Last().request);
			// The reorder reply lists third, then second, then holder. With bids of 3, 3 and 1,
			// the tie is broken in third's favour, and the holder, having bid least, ends last.
			match.Write(new SelectionWithTargets(tie, ip.EntityID, new[] { new EntityListTargetResponse(new[] { third.EntityID, second.EntityID, holder.EntityID }) }));
			match.GetThread("match").Run();

			Assert.True(match.GetThread("match").IsEmpty);
			// The final request must have gone to the old holder, the seat asked to break the tie.
			Assert.Equal(holder.AccountID, requests.Last().account);
			Assert.Equal(new[] { third.House(), second.House(), holder.House() }, ip.GetAttributeValue(IronAttributes.IronThroneTrack, new List<FamilyHouses>()));
			Assert.Equal(third, ip.IronThroneToken.Parent);
			Assert.All(match.TurnOrderedPlayers, p => Assert.Equal(power[p.AccountID] - bids[p.AccountID], p.PowerPool.Children.Count));
		}
	}
}
