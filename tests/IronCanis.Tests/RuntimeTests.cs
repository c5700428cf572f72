/*
 * Tests the action runtime on the three-AI match that NewMatch builds. A yielded child action
 * completes before its parent's enumerator resumes, and an effect bound with Until reverses when
 * its event fires. An AI's answer to a waiting action comes back through Write and resumes the
 * thread. The assembly attribute turns off parallel runs because the tests change process-wide
 * state: Console.Error, an environment variable and ActionDecorators.MessageActionFactory.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.actions;
using Canis.events;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IronCanis.Tests
{
	public class RuntimeTests
	{
		/// <summary>A configured match of three AI players, as the console host builds it.</summary>
		internal static IronMatch NewMatch()
		{
			var initData = new IronMatchInitData(new GameID(1)) { ironPlayers = new List<IronPlayerMatchInitData>() };
			for (int seat = 0; seat < 3; seat++)
				initData.ironPlayers.Add(new IronPlayerMatchInitData(2, new AccountID(seat + 1)));
			var match = new IronMatch(1);
			match.Configure(initData, null);
			return match;
		}

		[Fact]
		public void AYieldedActionFinishesBeforeItsParentGoesOn()
		{
			var match = NewMatch();
			var player = match.TurnOrderedPlayers[0];
			int seen = -1;
			IEnumerable<Action> body()
			{
				yield return new IncreaseIntAttr(IronAttributes.Supply, 2, match).Targeting(player);
				// This line runs only after the yielded IncreaseIntAttr has completed, so a supply
				// of 1 is recorded here as 3.
				seen = player.GetAttributeValue(IronAttributes.Supply, 0);
			}
			int before = player.GetAttributeValue(IronAttributes.Supply, 0);
			match.Run("match", new AnonymousAction(_ => body(), match));
			Assert.Equal(before + 2, seen);
		}

		[Fact]
		public void AnUntilEffectIsUndoneWhenItsEventFires()
		{
			var match = NewMatch();
			var player = match.TurnOrderedPlayers[0];
			int before = player.GetAttributeValue(IronAttributes.Supply, 0);
			// The increase applies at once and stays in place until a CombatDone event is fired.
			match.Run("match", new IncreaseIntAttr(IronAttributes.Supply, 2, match).Targeting(player).Until(new Event("CombatDone")));
			Assert.Equal(before + 2, player.GetAttributeValue(IronAttributes.Supply, 0));
			match.Run("match", new Event("CombatDone").Fire(match));
			Assert.Equal(before, player.GetAttributeValue(IronAttributes.Supply, 0));
		}

		[Fact]
		public void AnAIPlayersAnswerComesThroughWriteAndResumesTheWaitingThread()
		{
			var match = NewMatch();
			var player = match.TurnOrderedPlayers[0];
			var house = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
			int before = match.IronPlaymat.GetWarPiecesInPlay(house).Count();
			// DestroyUnits asks the player which unit to lose and waits; the AI's reply is written to the match.
			match.Run("match", new DestroyUnits(match, 1, player));
			// The thread empties only if the AI's reply was written and the waiting DestroyUnits
			// resumed; one fewer war piece shows the reply took effect.
			Assert.True(match.GetThread("match").IsEmpty);
			Assert.Equal(before - 1, match.IronPlaymat.GetWarPiecesInPlay(house).Count());
		}
	}
}
