using System;
using System.IO;
using System.Linq;
using Canis.entities;
using Canis.messages.sequence;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages;
using dwd.core.match.messages.outgoing;
using Xunit;

namespace IronCanis.Tests
{
	public class NeutralForceTests
	{
		[Fact]
		public void AnAIAskedToSupportAMarchOnANeutralForceAnswersWithoutError()
		{
			// Seat 0 (Baratheon, the console seat) marches two knights from Blackwater on King's Landing's neutral force;
			// Lannister's AI holds a support order next to it in The Reach.
			var match = AITests.NewMatch("--players", "3", "--human", "0");
			var baratheon = (IronPlayer)match.GetPlayerEntity(new AccountID(1));
			var lannister = (IronPlayer)match.GetPlayerEntity(new AccountID(2));
			Entity Area(string name) => match.Entities.Values.Single(e => e.EntityName == "mapNode." + name);
			baratheon.OrderPool.Children.First(o => o.OrderTypes().Contains(OrderTypes.March)).MoveTo(Area("Blackwater"));
			var knights = baratheon.KnightPool.Children.Take(2).ToList();
			knights.ForEach(k => k.MoveTo(Area("Blackwater")));
			lannister.OrderPool.Children.First(o => o.OrderTypes().Contains(OrderTypes.Support)).MoveTo(Area("TheReach"));
			lannister.FootmanPool.Children[0].MoveTo(Area("TheReach"));
			SelectionMessage open = null;
			match.OnMessage = (account, message) => { if (message is SequenceMessage { Message: SelectionMessage m }) open = m; };
			var errors = new StringWriter();
			var stderr = Console.Error;
			Console.SetError(errors);
			try
			{
				match.Run("match", new MarchResolution(match, baratheon).Targeting(Area("Blackwater")));
				// The console seat moves the knights, confirms the march and answers whether to leave a power token.
				foreach (var choice in new[] { new MoveChoice { unitsToMove = knights.Select(k => k.EntityID).ToList(), destination = Area("KingsLanding").EntityID }, null })
				{
					match.Write(new MoveSelection(open.GameID, choice, open.Counter));
					match.GetThread("match").Run();
				}
				match.Write(new GameCustomChoice(open.GameID, 1, open.Counter));
				match.GetThread("match").Run();
			}
			finally { Console.SetError(stderr); }

			Assert.True(match.GetThread("match").IsEmpty);
			Assert.DoesNotContain("AI threw", errors.ToString());
		}
	}
}
