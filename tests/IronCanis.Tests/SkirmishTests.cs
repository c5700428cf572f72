using System.IO;
using System.Linq;
using IronCanis.data.attributes;
using IronCanis.Example;
using IronCanis.match;
using Xunit;

namespace IronCanis.Tests
{
	public class SkirmishTests
	{
		[Fact]
		public void AnAllAIThreePlayerSkirmishPlaysToGameOverAndNamesAWinner()
		{
			var initData = Program.BuildInitData(Program.Parse(new[] { "--players", "3", "--seed", "5" }));
			var match = new IronMatch(5);
			Assert.Equal(0, Program.Play(match, initData, new StringReader(""), TextWriter.Null));
			Assert.True(match.Playmat.GetAttributeValue(IronAttributes.GameOver, false));
			Assert.Single(match.GetMatchResults().players.Where(p => p.didWin));
		}
	}
}
