/*
 * Checks that messages survive the JSON layer and the game's saved form. RoundTrip writes a
 * message to JSON and reads it back, failing unless the same type returns. The tests compare
 * fields of selection answers, custom choices, moves, game log entries and target requests. They
 * also read the Raven top-or-bottom request and parse a saved skirmish's protobuf state against
 * its text dump.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Canis.attributes;
using Canis.json;
using Canis.messages.sequence;
using Canis.utils.ids;
using dwd.core.match.messages.outgoing;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using IronCanis.networking.protobuf;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using Xunit;

namespace IronCanis.Tests
{
	public class MessageTests
	{
		/// <summary>
		/// Assert.IsType both checks the exact type read back and casts to it, so a message that
		/// returns as another type fails here.
		/// </summary>
		static T RoundTrip<T>(T message) => Assert.IsType<T>(JSON.Deserialize(JSON.ToJSON(message)));

		[Fact]
		public void EachKindOfReplyReadsBackAsItWasWritten()
		{
			// The response is nested inside an entity's list of target responses, so reading back
			// EntityListTargetResponse checks that the concrete kind of a nested element is kept.
			var targets = RoundTrip(new SelectionWithTargets { gameID = new GameID(1), counter = 3, selection = new EntityIDTargetResponses
				{ entityID = new EntityID(5), targetResponses = { new EntityListTargetResponse(new[] { new EntityID(7), new EntityID(8) }) } } });
			Assert.Equal((3, new EntityID(5)), (targets.counter, targets.selection.entityID));
			Assert.Equal(new[] { new EntityID(7), new EntityID(8) }, Assert.IsType<EntityListTargetResponse>(Assert.Single(targets.selection.targetResponses)).EntityList);

			var choice = RoundTrip(new GameCustomChoice(new GameID(1), 2, 4));
			Assert.Equal((new GameID(1), 2, 4), (choice.GameID, choice.choice, choice.counter));

			var move = RoundTrip(new MoveSelection(new GameID(1), new MoveChoice { destination = new EntityID(9), unitsToMove = new List<EntityID> { new EntityID(10) } }, 6));
			Assert.Equal((6, new EntityID(9), new EntityID(10)), (move.Counter, move.Selection.destination, Assert.Single(move.Selection.unitsToMove)));

			// Flavor, round and requester are set through builder calls, and all three must come
			// back through the IronGameLogMessage wrapper.
			var log = new GameLogMessage().WithFlavor("RequestSupport").WithRound(3).WithRequester(new AccountID(2));
			var readLog = RoundTrip(new IronGameLogMessage { message = log }).message;
			Assert.Equal(("RequestSupport", 3, new AccountID(2)), (readLog.GetFlavor(), readLog.GetRound(), readLog.GetRequester()));

			// The alliance messages of a saved game come back as attributes (IronMatch.InitPVEGame).
			SerializableAttributes attributes = null;
			// The same log JSON, read as plain SerializableAttributes, must rebuild a
			// GameLogMessage with equal values; TryDeserialize fills the null variable through
			// ref.
			Assert.True(JSON.TryDeserialize(JSON.ToJSON(log), ref attributes));
			var fromAttributes = new GameLogMessage(attributes);
			Assert.Equal(("RequestSupport", 3, new AccountID(2)), (fromAttributes.GetFlavor(), fromAttributes.GetRound(), fromAttributes.GetRequester()));
		}

		[Fact]
		public void ARequestsTargetsReadBackAsTheKindTheGameBuilt()
		{
			// DestroyUnits builds its targets as an EntityListTargetInformation[] under the map's TargetInformation[].
			var request = RoundTrip(new SelectionWithTargetsRequired { TargetMap = new Dictionary<EntityID, TargetInformation[]>
				{ [new EntityID(5)] = new[] { new EntityListTargetInformation { ValidTargets = new[] { new EntityID(7) } } } } });
			// The entry must come back as EntityListTargetInformation, not as the
			// TargetInformation element type the dictionary is declared with.
			Assert.Equal(new[] { new EntityID(7) }, Assert.IsType<EntityListTargetInformation>(Assert.Single(request.TargetMap[new EntityID(5)])).ValidTargets);
		}

		[Fact]
		public void TheRavenHoldersTopOrBottomRequestNamesTheTopWildlingCard()
		{
			var match = AITests.NewMatch("--players", "3", "--human", "0", "--house", "Lannister");
			CustomChoiceRequired request = null;
			// The handler keeps the last CustomChoiceRequired seen; any other message falls back
			// to the previous value through ??.
			match.OnMessage = (account, message) => request = (message as SequenceMessage)?.Message as CustomChoiceRequired ?? request;

			match.Run("match", new ViewWildlingChoice(match));

			Assert.Equal("RavenChoiceTopBottom", request.Kind);
			Assert.True(request.Attributes.TryGetValue(IronAttributes.WildlingCard, out EntityID card));
			// The request's WildlingCard attribute must name child 0 of the wildling deck, its top
			// card.
			Assert.Equal(match.IronPlaymat.WildlingDeck.ChildAt(0).EntityID, card);
		}

		[Fact]
		public void ASavedSkirmishReadsBackWithItsConfigurationAIPlayersAndActions()
		{
			var initData = new IronMatchInitData(new GameID(1)) { ironPlayers = new List<IronPlayerMatchInitData>() };
			initData.options["Skirmish"] = "True";
			for (int seat = 0; seat < 3; seat++)
				initData.ironPlayers.Add(new IronPlayerMatchInitData(seat + 1, new AccountID(seat + 1)));
			var match = new IronMatch(1);
			match.Configure(initData, null);
			match.InitPVEGame();
			// One custom choice is written so the saved state holds exactly one game action, whose
			// choice of 2 is checked below.
			match.Write(new GameCustomChoice(new GameID(1), 2, 99));
			// Both temporary files are deleted in finally, even when an assertion fails.
			string bytesPath = Path.GetTempFileName(), textPath = Path.GetTempFileName();
			try
			{
				match.SaveGameStateToPath(bytesPath);
				match.SaveHumanReadableGameStateToPath(textPath);
				var state = IronGameState.Parser.ParseFrom(File.ReadAllBytes(bytesPath));
				// The text save must equal the protobuf message's ToString of the binary save, so
				// both files describe the same state.
				Assert.Equal(File.ReadAllText(textPath), state.ToString());
				Assert.Equal(3, state.Configuration.TotalPlayers);
				// AI players are saved in turn order, and houses are compared through ToString
				// because two enum types are involved.
				Assert.Equal(match.TurnOrderedPlayers.Select(p => p.GetAttributeValue(IronAttributes.House, FamilyHouses.None).ToString()),
					state.Configuration.AiPlayers.Select(p => p.House.ToString()));
				Assert.Equal(new[] { 1, 2, 3 }, state.Configuration.AiPlayers.Select(p => p.Difficulty));
				Assert.Equal(2, Assert.IsType<GameCustomChoice>(JSON.Deserialize(Assert.Single(state.GameActions))).choice);
			}
			finally
			{
				File.Delete(bytesPath);
				File.Delete(textPath);
			}
		}
	}
}
