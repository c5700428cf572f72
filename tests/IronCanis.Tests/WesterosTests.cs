/*
 * Tests of Westeros and wildling card effects: each builds a match with AITests.NewMatch, arranges
 * ships, hands or supply, runs a card's ability or an action on the "match" thread, then checks
 * the power, offered orders or supply that result. Resolve locates a card by archetype ID in a
 * deck or hand and runs its ability as an anonymous action; CombatTests also uses it.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.actions;
using Canis.entities;
using Canis.messages.sequence;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.abilities;
using IronCanis.archetypes;
using IronCanis.archetypes.cardArchs;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using Networking.selection.messages;
using Networking.selection.targetinformation;
using Xunit;

namespace IronCanis.Tests
{
	public class WesterosTests
	{
		/// <summary>That card of the deck.</summary>
		static Entity Card(Entity deck, ArchetypeID card) => deck.Children.First(c => c.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty) == (TypedID)card);

		/// <summary>Runs the ability of that card of the deck (or hand) as WesterosPhase resolves a drawn card.</summary>
		internal static void Resolve(IronMatch match, Entity deck, ArchetypeID card)
		{
			// The ability is the first child of the card's first child; First throws if either
			// level is empty, and the cast throws if that entity is not an IronAbilityDefinition.
			var ability = (IronAbilityDefinition)Card(deck, card).Children.First().Children.First();
			// Wrapping the call in AnonymousAction runs the ability with the match's action
			// context, as it would get when the phase resolves the card.
			match.Run("match", new AnonymousAction(context => ability.Run(match, context), match));
		}

		[Fact]
		public void GameOfThronesGivesEachHouseItsPowerIconsAndItsPortsWithNoEnemyShipInTheirSea()
		{
			var match = AITests.NewMatch("--players", "3");
			var ip = match.IronPlaymat;
			var players = match.TurnOrderedPlayers.ToDictionary(p => p.House());
			// A Lannister ship in Lannisport's port; a Stark ship in Winterfell's, with a Baratheon ship in the Bay of Ice.
			players[FamilyHouses.Lannister].ShipPool.Children[0].MoveTo(((IronMapNode)ip.GetMapNodeWithIndex(IronNodeIndex.Lannisport)).Port);
			players[FamilyHouses.Stark].ShipPool.Children[0].MoveTo(((IronMapNode)ip.GetMapNodeWithIndex(IronNodeIndex.Winterfell)).Port);
			players[FamilyHouses.Baratheon].ShipPool.Children[0].MoveTo(ip.GetMapNodeWithIndex(IronNodeIndex.BayOfIce));
			// Power counts are taken before resolving so the assertion compares gains, not totals.
			var before = players.ToDictionary(p => p.Key, p => p.Value.PowerPool.Children.Count);

			Resolve(match, ip.WesterosPhaseTwoDeck, GameofThrones.archID);

			// Baratheon: Dragonstone and Kingswood; Lannister: Stoney Sept and its port; Stark: Winterfell.
			var gained = players.ToDictionary(p => p.Key, p => p.Value.PowerPool.Children.Count - before[p.Key]);
			// Stark gains 1, not 2: its Winterfell port is skipped because a Baratheon ship is in
			// the Bay of Ice.
			Assert.Equal(new Dictionary<FamilyHouses, int> { [FamilyHouses.Baratheon] = 2, [FamilyHouses.Lannister] = 2, [FamilyHouses.Stark] = 1 }, gained);
		}

		[Fact]
		public void AfterStormOfSwordsNeitherTheConsoleSeatNorTheAIMayPlaceADefenseOrder()
		{
			var match = AITests.NewMatch("--players", "3", "--human", "0");
			var human = match.TurnOrderedPlayers.Single(p => !p.IsAI);
			var offered = new List<EntityID>();
			// Plain assignment replaces any handler already set on the match.
			match.OnMessage = (account, message) =>
			{
				// Only AssignOrders prompts sent to the console seat are collected.
				if ((message as SequenceMessage)?.Message is SelectionWithTargetsRequired { Prompt.ID: "IronCanis.match.actions.AssignOrders" } request && account == human.AccountID)
					offered.AddRange(request.TargetMap.Values.SelectMany(infos => infos.OfType<RevealEntityListTargetInformation>()).SelectMany(info => info.ValidTargets));
			};

			Resolve(match, match.IronPlaymat.WesterosPhaseThreeDeck, StormofSwords.archID);
			match.Run("match", new PlanningPhase(match));

			Assert.NotEmpty(offered);
			// Both the orders offered to the console seat and all orders in play, including those
			// the AI placed, must lack Defense.
			Assert.DoesNotContain(offered.Select(id => match.Entities[id]).Concat(match.IronPlaymat.GetAllOrdersInPlay()), order => order.OrderTypes().Contains(OrderTypes.Defense));
		}

		[Fact]
		public void WhenRattleshirtsRaidersWinEveryoneElseLosesOneSupplyHoweverFewHouseCardsTheyHold()
		{
			// The first player bid lowest; the second holds one house card.
			var match = AITests.NewMatch("--players", "3");
			var players = match.TurnOrderedPlayers.ToArray();
			var card = Card(match.IronPlaymat.WildlingDeck, RattleshirtsRaiders.archID);
			foreach (var houseCard in players[1].Hand.Children.Skip(1).ToList())
				houseCard.MoveTo(players[1].Discard);
			foreach (var player in players)
				player.SetAttribute<int?>(IronAttributes.Supply, 3);

			// players[0] is passed as the lowest bidder.
			match.Run("match", new WildlingsWon(players[0], card.Children.First(), players, new WildlingInfo { wildlingCard = card.EntityID }, match));

			// Everyone starts at 3: the lowest bidder drops to 1, and the others drop to 2 each,
			// including players[1] with its single house card.
			Assert.Equal(new[] { 1, 2, 2 }, players.Select(p => p.GetAttributeValue(IronAttributes.Supply, 0)));
		}
	}
}
