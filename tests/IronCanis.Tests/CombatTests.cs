using System.Linq;
using Canis.actions;
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using Xunit;

namespace IronCanis.Tests
{
	public class CombatTests
	{
		/// <summary>Seat 1's march order and that many of its knights in The Fingers, next to The Twins.</summary>
		internal static (Entity order, Entity from, Entity zone) KnightsInTheFingers(IronMatch match, int knights)
		{
			var attacker = match.TurnOrderedPlayers[1];
			var order = attacker.OrderPool.Children.First(o => o.OrderTypes().Contains(OrderTypes.March));
			Entity from = match.Entities.Values.Single(e => e.EntityName == "mapNode.TheFingers");
			order.MoveTo(from);
			foreach (var knight in attacker.KnightPool.Children.Take(knights).ToList())
				knight.MoveTo(from);
			return (order, from, match.Entities.Values.Single(e => e.EntityName == "mapNode.TheTwins"));
		}

		/// <summary>As MarchResolution starts a combat: the units under the march order move into the zone and the battle is resolved.</summary>
		internal static void Fight(IronMatch match, Entity order, Entity from, Entity zone)
		{
			var marchInfo = new MarchInfo(order, match.IronPlaymat);
			foreach (var unit in marchInfo.entities)
				unit.MoveTo(zone);
			var combat = new CombatInfo(match, zone.EntityID, order.OwningPlayer.AccountID, from.EntityID) { combatPhase = CombatPhases.Initiated };
			combat.InitialAttackingStrength = combat.GetAttackOrderAndSupportAmt(match);
			combat.InitialDefendingStrength = combat.GetDefendOrderAndSupportAmt(match);
			match.Run("match", new AddInitialDefendingSupport(match, combat));
			match.Run("match", new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, combat, match).Targeting(match.IronPlaymat));
			match.Run("match", new CombatResolution(marchInfo, match));
		}

		[Fact]
		public void TheLoserLosesItsRoutedUnitsAndAsManyMoreAsTheWinnersSwordsLessItsFortifications()
		{
			var match = RuntimeTests.NewMatch();
			var ip = match.IronPlaymat;
			var attacker = match.TurnOrderedPlayers[1];
			var defender = match.TurnOrderedPlayers[2];

			// Four knights march from The Fingers into The Twins, held by a routed footman and a footman.
			var (order, from, zone) = KnightsInTheFingers(match, 4);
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

			Fight(match, order, from, zone);

			Assert.True(match.GetThread("match").IsEmpty);
			int casualties = attacker.Discard.Children.Single().GetAttributeValue(IronAttributes.Swords, 0)
				- defender.Discard.Children.Single().GetAttributeValue(IronAttributes.Fortifications, 0);
			Assert.True(casualties >= 1);
			Assert.Empty(ip.GetWarPiecesInPlay(defender.House()).Intersect(new[] { routed, footman }));
		}
	}
}
