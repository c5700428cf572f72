using System.IO;
using IronCanis.Example;
using IronCanis.match;
using Xunit;

namespace IronCanis.Tests
{
	public class SkirmishTests
	{
		[Fact]
		public void ATypedReplyTheOpenRequestDoesNotOfferIsRefusedAndTheGameGoesOn()
		{
			string Pick(int counter, int entity, int target) => $"{{\"name\":\"SelectionWithTargets\",\"counter\":{counter},\"selection\":{{\"entityID\":{entity},"
				+ $"\"targetResponses\":[{{\"name\":\"EntityListTargetResponse\",\"entityList\":[{target}]}}]}}}}";
			string Button(int choice) => $"{{\"name\":\"GameCustomChoice\",\"choice\":{choice},\"counter\":19}}";
			// Seed 1, one round: seat 0 orders areas 190, 192 and 202 (order 384 isn't offered), confirms, consolidates at Dragonstone (buttons 0 and 1).
			var input = string.Join("\n", Pick(1, 190, 384), Pick(1, 190, 354), Pick(1, 192, 358), Pick(1, 202, 356), "{\"name\":\"SelectionWithTargets\",\"counter\":1,\"selection\":{\"entityID\":null,\"targetResponses\":[]}}",
				Pick(18, 258, 358), Button(2), Button(1));
			var output = new StringWriter();
			var initData = Program.BuildInitData(Program.Parse(new[] { "--players", "3", "--seed", "1", "--human", "0", "--rounds", "1" }));

			Assert.Equal(0, Program.Play(new IronMatch(1), initData, new StringReader(input), output));
			var lines = output.ToString().Split('\n');
			Assert.Contains(lines, l => l.StartsWith("refused: 384 is not offered: 190 takes 1 to 1 of [354, 356, "));
			Assert.Contains(lines, l => l.StartsWith("refused: button 2 is not offered: choose 0 to 1"));
		}
	}
}
