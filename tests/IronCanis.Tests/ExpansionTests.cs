/*
 * Covers the expansion options. A public objective scores once its areas are held, a six-round
 * game ends by its round limit, a Tides of Battle card's strength reaches combat, and a commander
 * acts for its vassal. Matches come from AITests.NewMatch or from Program's option parser, and
 * actions run on the "match" thread. Results are read from attributes or from messages caught
 * through OnMessage.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Canis.messages.effect;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.archetypes.tidesOfBattle;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.Example;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.actions.FeastForCrows;
using IronCanis.networking.messages.effect;
using Networking.selection.messages;
using Xunit;

namespace IronCanis.Tests
{
	public class ExpansionTests
	{
		[Fact]
		public void AFeastForCrowsHouseObjectiveScoresItsPointsOnceItsAreasAreHeld()
		{
			var match = AITests.NewMatch("--players", "4", "--affc", "--house", "Lannister");
			var lannister = match.TurnOrderedPlayers.Single(p => p.House() == FamilyHouses.Lannister);
			// The objective is the single card in the objectives hand framed as PublicObjective; a
			// card without a frame counts as House and is skipped.
			var objective = lannister.ObjectivesHand.Children.Single(c => c.GetAttributeValue(IronAttributes.CardFrame, CardFrames.House) == CardFrames.PublicObjective);
			// House Lannister's objective asks for Lannisport, which it holds, and King's Landing.
			lannister.FootmanPool.Children[0].MoveTo(match.IronPlaymat.GetMapNodeWithIndex(IronNodeIndex.KingsLanding));
			int before = lannister.GetAttributeValue(IronAttributes.Score, 0);

			match.Run("match", new RunScoringActionOnObjective(match, directTarget: true).Targeting(objective));

			int points = objective.GetAttributeValue(IronAttributes.AFFCLannisterPoints, 0);
			Assert.True(points > 0);
			// The score must rise by exactly the objective's points, so a score of 2 plus 3 points
			// must read 5, showing it scored once.
			Assert.Equal(before + points, lannister.GetAttributeValue(IronAttributes.Score, 0));
		}

		[Fact]
		public void ADanceWithDragonsGameEndsAfterRoundSix()
		{
			// The castle count is set too high to reach in play, so the only ending the test
			// expects is the round limit.
			var initData = Program.BuildInitData(Program.Parse(new[] { "--players", "4", "--adwd", "--castles", "99" }));
			var match = new IronMatch(1);
			Assert.Equal(0, Program.Play(match, initData, new StringReader(""), TextWriter.Null));
			Assert.Equal("match_completed_max_rounds", match.Playmat.GetAttributeValue<string>(IronAttributes.GameOverReason, null));
			// OnTurn reads 6 at the end, so the sixth round was the last one played.
			Assert.Equal(6, match.Playmat.GetAttributeValue(Canis.attributes.TCAttributes.OnTurn, 0));
		}

		/// <summary>Knights march from The Fingers on a footman in The Twins, neither side holding the sword; returns the attacker's final strength.</summary>
		static int AttackerStrengthWithTidesCard(ArchetypeID attackerTides)
		{
			var match = AITests.NewMatch("--players", "3", "--tides");
			var ip = match.IronPlaymat;
			// Leaving out the sword's holder keeps the sword out of both sides' strength, so two
			// runs can differ only by the Tides card.
			var sides = match.TurnOrderedPlayers.Where(p => p != match.GetValyrianSwordPlayer()).ToList();
			var attacker = sides[0];
			var defender = sides[1];
			var (from, zone) = CombatTests.KnightsInTheFingers(match, attacker, 2);
			defender.FootmanPool.Children[0].MoveTo(zone);
			// Each side keeps only its first hand card, so neither side has a choice of house card
			// to make.
			foreach (var side in sides)
				foreach (var card in side.Hand.Children.Skip(1).ToList())
					card.MoveTo(side.Discard);
			// The attacker draws the top Tides of Battle card.
			ip.TidesOfBattleDeck.Children.First(c => c.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) == attackerTides).MoveTo(ip.TidesOfBattleDeck, 0);

			// If no CombatResolutionEffect is broadcast, the score stays -1; otherwise the handler
			// keeps the last effect's attackerScore.
			int score = -1;
			match.OnMessage = (account, message) =>
			{
				if (message is EffectPlayed { EffectMessage: CombatResolutionEffect effect })
					score = effect.attackerScore;
			};
			CombatTests.March(match, attacker, from, zone);
			Assert.True(match.GetThread("match").IsEmpty);
			return score;
		}

		[Fact]
		public void ATidesOfBattleCardAddsItsStrengthToTheBattle()
		{
			// The same battle is fought twice, once with the zero-strength card on top and once
			// with the three-strength card, so a result of 5 in the first run must become 8 in the
			// second.
			Assert.Equal(AttackerStrengthWithTidesCard(TidesZeroStr.archID) + 3, AttackerStrengthWithTidesCard(TidesThreeStr.archID));
		}

		[Fact]
		public void TheCommanderPlacesItsVassalsOrdersAndMakesItsChoices()
		{
			// Seat 0, a console seat, plays Baratheon, first on the Iron Throne track; seat 3 is a vassal.
			var match = AITests.NewMatch("--players", "4", "--human", "0", "--house", "Baratheon", "--vassal", "3");
			// Single requires exactly one non-AI seat and exactly one vassal here.
			var human = match.TurnOrderedPlayers.Single(p => !p.IsAI);
			var vassal = match.TurnOrderedPlayers.Single(p => p.IsVassal());
			var requests = new List<SelectionWithTargetsRequired>();
			match.OnMessage = (account, message) =>
			{
				if ((message as Canis.messages.sequence.SequenceMessage)?.Message is SelectionWithTargetsRequired request && account == human.AccountID)
					requests.Add(request);
			};

			match.Run("match", new PlanningPhase(match));

			Assert.Equal(human, vassal.GetVassalCommander());
			// The VassalAssignOrders target map must be keyed by exactly the areas where the
			// vassal can place orders. Both sides are sorted by _ID because dictionary key order
			// is not fixed.
			var vassalOrders = requests.Single(r => r.TargetType == "VassalAssignOrders");
			var vassalAreas = match.IronPlaymat.GetNodesToPlaceOrders(vassal.House()).Select(n => n.EntityID);
			Assert.Equal(vassalAreas.OrderBy(id => id._ID), vassalOrders.TargetMap.Keys.OrderBy(id => id._ID));

			// A choice the rules give the vassal goes to its commander too (SelectionAction).
			match.Run("effect", new DestroyUnits(match, 1, vassal));
			// While the commander chooses for the vassal, its SelectingForVassal attribute holds
			// the vassal's account.
			Assert.Equal(vassal.AccountID, human.GetAttributeValue(IronAttributes.SelectingForVassal, AccountID.Empty));
			Assert.Equal("IronCanis.match.actions.DestroyUnits.ChooseUnits", requests.Last().Prompt.ID);
		}
	}
}
