using System.Collections.Generic;
using System.IO;
using IronCanis.Example;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using Xunit;

namespace IronCanis.Tests
{
	public class SkirmishTests
	{
		[Fact]
		public void AReplyTheOpenRequestDoesNotTakeIsRefusedAndTheGameGoesOn()
		{
			// Request counter, entity and a single target, in the wire format the console reads.
			string Pick(int counter, int entity, int target) => $"{{\"name\":\"SelectionWithTargets\",\"counter\":{counter},\"selection\":{{\"entityID\":{entity},"
				+ $"\"targetResponses\":[{{\"name\":\"EntityListTargetResponse\",\"entityList\":[{target}]}}]}}}}";
			// Counter 19 unless given.
			string Button(int choice, int counter = 19) => $"{{\"name\":\"GameCustomChoice\",\"choice\":{choice},\"counter\":{counter}}}";
			// Counter 28, entity 1, and the listed ids as one ordered target list.
			string Order(params int[] houses) => "{\"name\":\"SelectionWithTargets\",\"counter\":28,\"selection\":{\"entityID\":1,\"targetResponses\":[{\"name\":\"EntityListTargetResponse\",\"entityList\":["
				+ string.Join(",", houses) + "]}]}}";
			// Seed 1: seat 0 orders areas 190, 192 and 202 (order 384 isn't offered; a misspelt reply name), confirms, consolidates at Dragonstone (buttons 0 and 1).
			// In round 2 it bids 0 on the Iron Throne against Lannister's (401) and Stark's (547) 1 each and, as holder, breaks their tie: the groups [[401,547],[254]] keep their order.
			var input = string.Join("\n", Pick(1, 190, 384), Pick(1, 190, 350).Replace("Targets", "Target"), Pick(1, 190, 350), Pick(1, 192, 354), Pick(1, 202, 352),
				"{\"name\":\"SelectionWithTargets\",\"counter\":1,\"selection\":{\"entityID\":null,\"targetResponses\":[]}}", Pick(18, 254, 354), Button(2), Button(1), Button(0, 25),
				Order(254, 401, 547), Order(547, 401, 254));
			var output = new StringWriter();
			var initData = Program.BuildInitData(Program.Parse(new[] { "--players", "3", "--seed", "1", "--human", "0", "--rounds", "2" }));
			var match = new IronMatch(1);

			Assert.Equal(1, Program.Play(match, initData, new StringReader(input), output)); // the input ends at the seat's orders of round 2
			var lines = output.ToString().Split('\n');
			// Each refused reply is reported and the request stays open, so the next line is read
			// against it.
			Assert.Contains(lines, l => l.StartsWith("refused: 384 is not offered: 190 takes 1 to 1 of [350, 352, "));
			Assert.Contains("refused: no reply is named SelectionWithTarget", lines);
			Assert.Contains(lines, l => l.StartsWith("refused: button 2 is not offered: choose 0 to 1"));
			// The first Order lists 254 first, breaking the group order it must keep.
			Assert.Contains(lines, l => l.StartsWith("refused: the reply names an entity and lists [254, 401, 547], each once, the groups of [[401,547],[254]] in that order"));
			// The second Order is the one taken: Stark (547), then Lannister (401), then seat 0's
			// house with its bid of 0.
			Assert.Equal(new[] { FamilyHouses.Stark, FamilyHouses.Lannister, FamilyHouses.Baratheon }, match.IronPlaymat.GetAttributeValue(IronAttributes.IronThroneTrack, new List<FamilyHouses>()));
		}
	}
}
