using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.entities;
using Canis.messages.sequence;
using gamelib.IronCanis.entities;
using gamelib.IronCanis.match.actions;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.targetinformation;
using Xunit;

namespace IronCanis.Tests
{
	public class CombatTests
	{
		/// <summary>The attacker's march order and that many of its knights in The Fingers, next to The Twins.</summary>
		internal static (Entity from, Entity zone) KnightsInTheFingers(IronMatch match, IronPlayer attacker, int knights)
		{
			Entity from = match.IronPlaymat.GetMapNodeWithIndex(IronNodeIndex.TheFingers);
			attacker.OrderPool.Children.First(o => o.OrderTypes().Contains(OrderTypes.March)).MoveTo(from);
			foreach (var knight in attacker.KnightPool.Children.Take(knights).ToList())
				knight.MoveTo(from);
			return (from, match.IronPlaymat.GetMapNodeWithIndex(IronNodeIndex.TheTwins));
		}

		/// <summary>MarchResolution on the attacker's order in the area: the attacker, played from the console for its move,
		/// writes a MoveSelection sending all its units there into the zone and confirms; its AI answers the rest of the march and the battle.</summary>
		internal static void March(IronMatch match, IronPlayer attacker, Entity from, Entity zone)
		{
			var moves = new List<MoveSelectionRequired>();
			match.OnMessage += (account, message) => { if ((message as SequenceMessage)?.Message is MoveSelectionRequired request) moves.Add(request); };
			attacker.SetAttribute<bool?>(TCAttributes.IsAIPlayer, false);
			match.Run("match", new MarchResolution(match, attacker).Targeting(from));
			var units = match.IronPlaymat.MarchInfo.Value.entities.Select(u => u.EntityID).ToList();
			match.Write(new MoveSelection(match.GameID, new MoveChoice { destination = zone.EntityID, unitsToMove = units }, moves.Last().Counter));
			match.GetThread("match").Run();
			attacker.SetAttribute<bool?>(TCAttributes.IsAIPlayer, true);
			match.Write(new MoveSelection(match.GameID, null, moves.Last().Counter));
			match.GetThread("match").Run();
		}

		[Fact]
		public void TheLoserLosesItsRoutedUnitsAndAsManyMoreAsTheWinnersSwordsLessItsFortifications()
		{
			var match = RuntimeTests.NewMatch();
			var ip = match.IronPlaymat;
			var attacker = match.TurnOrderedPlayers[1];
			var defender = match.TurnOrderedPlayers[2];

			// Four knights march from The Fingers into The Twins, held by a routed footman and a footman.
			var (from, zone) = KnightsInTheFingers(match, attacker, 4);
			var routed = defender.FootmanPool.Children[0];
			var footman = defender.FootmanPool.Children[1];
			routed.MoveTo(zone);
			footman.MoveTo(zone);
			routed.SetAttribute<bool?>(IronAttributes.Routed, true);
			// Each side holds one house card: the attacker its most swords, the defender its strongest.
			foreach (var card in attacker.Hand.Children.OrderByDescending(c => c.GetAttributeValue(IronAttributes.Swords, 0)).Skip(1).ToList())
				card.MoveTo(attacker.Discard);
			foreach (var card in defender.Hand.Children.OrderByDescending(c => c.GetAttributeValue(IronAttributes.Strength, 0)).Skip(1).ToList())
				card.MoveTo(defender.Discard);

			March(match, attacker, from, zone);

			Assert.True(match.GetThread("match").IsEmpty);
			int casualties = attacker.Discard.Children.Single().GetAttributeValue(IronAttributes.Swords, 0)
				- defender.Discard.Children.Single().GetAttributeValue(IronAttributes.Fortifications, 0);
			Assert.True(casualties >= 1);
			Assert.Empty(ip.GetWarPiecesInPlay(defender.House()).Intersect(new[] { routed, footman }));
		}

		[Fact]
		public void PaxterRedwyneAlsoStrengthensTheShipsSupportingATyrellDefenceAtSea()
		{
			// Tyrell defends Shipbreaker Bay, where its ships start, supported by one of its ships in the East Summer Sea.
			var match = AITests.NewMatch("--players", "6", "--adwd");
			var ip = match.IronPlaymat;
			var tyrell = match.TurnOrderedPlayers.Single(p => p.House() == FamilyHouses.Tyrell);
			var supporter = tyrell.ShipPool.Children[0];
			supporter.MoveTo(ip.GetMapNodeWithIndex(IronNodeIndex.EastSummerSea));
			ip.SetAttribute(IronAttributes.CombatInfo, new CombatInfo { combatZone = ip.GetMapNodeWithIndex(IronNodeIndex.ShipbreakerBay).EntityID, Defender = tyrell.AccountID, DefendingSupport = { new SupportInfo { location = supporter.Parent.EntityID } } });
			int before = supporter.GetAttributeValue(IronAttributes.Strength, 0);

			WesterosTests.Resolve(match, tyrell.Hand, ADWDPaxterRedwyne.archID);

			Assert.Equal(before + 1, supporter.GetAttributeValue(IronAttributes.Strength, 0));
		}

		[Fact]
		public void ARulerWithNoSupplyForAnotherArmyIsStillOfferedOneAbandonedShip()
		{
			// Two Lannister ships in Dragonstone's port; Baratheon holds Dragonstone, with armies of 2 there and in Shipbreaker Bay and supply 0.
			var match = AITests.NewMatch("--players", "3");
			var players = match.TurnOrderedPlayers.ToDictionary(p => p.House());
			var baratheon = players[FamilyHouses.Baratheon];
			var dragonstone = (IronMapNode)match.IronPlaymat.GetMapNodeWithIndex(IronNodeIndex.Dragonstone);
			var ships = players[FamilyHouses.Lannister].ShipPool.Children.Take(2).ToList();
			ships.ForEach(ship => ship.MoveTo(dragonstone.Port));
			baratheon.SetAttribute<int?>(IronAttributes.Supply, 0);
			var offers = new List<SelectionWithTargetsRequired>();
			match.OnMessage += (account, message) => { if ((message as SequenceMessage)?.Message is SelectionWithTargetsRequired request && request.TargetMap.ContainsKey(baratheon.EntityID)) offers.Add(request); };
			baratheon.SetAttribute<bool?>(TCAttributes.IsAIPlayer, false);

			match.Run("match", new StealOrDestroyAbandonedShips(match, dragonstone));

			var take = (EntityListTargetInformation)Assert.Single(Assert.Single(offers).TargetMap[baratheon.EntityID]);
			Assert.Equal(1, take.NumberToSelect);
			Assert.Equal(ships.Select(ship => ship.EntityID), take.ValidTargets);
			Assert.Equal(ships, dragonstone.Port.Children);
		}
	}
}
