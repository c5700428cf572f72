/*
 * Tests neutral forces in a three-player game. An AI's support order next to a march on a neutral
 * force must be answered without the AI reporting an error. Oldtown and Storm's End must each
 * start locked, holding one neutral force token of strength 0.
 */
using System;
using System.IO;
using System.Linq;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using Xunit;

namespace IronCanis.Tests
{
	public class NeutralForceTests
	{
		[Fact]
		public void AnAIAskedToSupportAMarchOnANeutralForceAnswersWithoutError()
		{
			// Seat 1 marches two knights from Blackwater on King's Landing's neutral force; seat 2's AI holds a support order next to it in The Reach.
			var match = AITests.NewMatch("--players", "3");
			var ip = match.IronPlaymat;
			var (attacker, supporter) = (match.TurnOrderedPlayers[1], match.TurnOrderedPlayers[2]);
			var (blackwater, reach) = (ip.GetMapNodeWithIndex(IronNodeIndex.Blackwater), ip.GetMapNodeWithIndex(IronNodeIndex.TheReach));
			attacker.OrderPool.Children.First(o => o.OrderTypes().Contains(OrderTypes.March)).MoveTo(blackwater);
			attacker.KnightPool.Children.Take(2).ToList().ForEach(k => k.MoveTo(blackwater));
			supporter.OrderPool.Children.First(o => o.OrderTypes().Contains(OrderTypes.Support)).MoveTo(reach);
			supporter.FootmanPool.Children[0].MoveTo(reach);
			var errors = new StringWriter();
			var stderr = Console.Error;
			// Console.Error is redirected to a StringWriter and restored in finally, so the AI's
			// error text can be searched while later tests still write to the real stream.
			Console.SetError(errors);
			try { CombatTests.March(match, attacker, blackwater, ip.GetMapNodeWithIndex(IronNodeIndex.KingsLanding)); }
			finally { Console.SetError(stderr); }

			Assert.True(match.GetThread("match").IsEmpty);
			// The march must complete, and no "AI threw" text may appear on the redirected stream.
			Assert.DoesNotContain("AI threw", errors.ToString());
		}

		[Fact]
		public void AThreePlayerGameLocksOldtownAndStormsEndWithOneTokenEach()
		{
			var match = AITests.NewMatch("--players", "3");
			foreach (var area in new[] { IronNodeIndex.Oldtown, IronNodeIndex.StormsEnd }.Select(match.IronPlaymat.GetMapNodeWithIndex))
			{
				// Assert.Single with a predicate demands exactly one neutral force token in each
				// area.
				Assert.Equal(0, Assert.Single(area.Children, c => c.IronType() == IronTypes.NeutralForceToken).Strength());
				Assert.True(area.GetAttributeValue(IronAttributes.LockedArea, false));
			}
		}
	}
}
