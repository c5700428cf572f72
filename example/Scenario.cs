using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Canis.actions;
using Canis.attributes;
using Canis.events;
using Canis.json;
using Canis.utils.ids;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using IronCanis.scenario;
using Canis.messages.sequence;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using dwd.core.match.messages.outgoing;

namespace IronCanis.Example
{
	/// <summary>Starts a tutorial or campaign scenario as the client did. Its start is in scenarios.json: the init data's own fields by their JSON names,
	/// plus the human seat's house ("human"), the seat count ("players", else one per house), the AI level ("level"), the objectives the scenario's
	/// actions count on, and those actions ("Class", or "Event:Class" for one run each time the event fires) in IronCanis.match.actions.Campaign.</summary>
	public static class Scenario
	{
		static JsonObject Start(string id)
		{
			using var stream = typeof(Scenario).Assembly.GetManifestResourceStream("scenarios.json");
			var all = JsonNode.Parse(stream).AsObject();
			var start = all[id]?.AsObject() ?? throw new ArgumentException("no scenario " + id + "; the scenarios are " + string.Join(", ", all.Select(s => s.Key)));
			return start["like"] is JsonNode like ? all[(string)like].AsObject() : start;
		}

		public static IronMatchInitData BuildInitData(string id, int seed)
		{
			var start = Start(id);
			var data = JsonNode.Parse(JSON.ToJSON(new IronMatchInitData(new GameID(seed)))).AsObject();
			foreach (var field in start)
				data[field.Key] = field.Value?.DeepClone();
			data["scenarioID"] = id;
			data["options"] = new JsonObject { [id.StartsWith("Tutorial") ? "Tutorial" : "Campaign"] = "True" };
			var seats = new JsonArray(new JsonObject { ["isHuman"] = true, ["accountID"] = 1, ["StartingHouse"] = (string)start["human"] });
			for (int seat = 1; seat < ((int?)start["players"] ?? start["archsForGame"].AsArray().Count); seat++)
				seats.Add(new JsonObject { ["aiLevel"] = (int?)start["level"] ?? 2, ["accountID"] = seat + 1, ["StartingHouse"] = "None" });
			data["ironPlayers"] = seats;
			JSON.Deserialize(data.ToJsonString(), out IronMatchInitData initData);
			return initData;
		}

		/// <summary>The action Configure takes: the objectives put on the playmat, then the scenario's own actions; null for a skirmish.</summary>
		public static Canis.actions.Action BuildAction(IronMatch match, IronMatchInitData initData)
		{
			if (string.IsNullOrEmpty(initData.scenarioID))
				return null;
			var start = Start(initData.scenarioID);
			JSON.Deserialize(start["objectives"]?.ToJsonString() ?? "[]", out Objective[] objectives);
			var actions = new List<Canis.actions.Action> { new ChangeAttribute<Objective[]>(IronAttributes.Objectives, objectives, match) };
			foreach (string name in start["actions"]?.AsArray().Select(a => (string)a) ?? Enumerable.Empty<string>())
			{
				var parts = name.Split(':');
				var type = typeof(IronMatch).Assembly.GetType("IronCanis.match.actions.Campaign." + parts.Last(), true);
				var action = (Canis.actions.Action)Activator.CreateInstance(type, match);
				actions.Add(parts.Length == 1 ? action : new WhenAction(new Event(parts[0]), action, match));
			}
			return new ChainedAction(match, actions);
		}

		/// <summary>Keeps the requests open to the console seats, as the client did, with a tutorial's selection filter (IronMatch.PreProcessPlayerChoiceWithPlayer
		/// hands it to the seat): prints the filter before each request it applies to, and gives back a check that says why a reply is refused
		/// (no open request has its counter, Program.Refuses, or the filter drops it), or null. At the end of a scenario, prints its objectives,
		/// CompletedScenarioTasks, the reason the game ended and the account a campaign's challenge made the winner (OverrideWinner).</summary>
		public static Func<object, string> Attach(IronMatch match, TextWriter output)
		{
			var names = typeof(IronAttributes).GetFields().Where(f => f.Name.StartsWith("Force") || f.Name.StartsWith("Filter"))
				.ToDictionary(f => ((IAttributeDefinition)f.GetValue(null)).Key, f => f.Name);
			var open = new Dictionary<int, (SelectionMessage request, Dictionary<string, object> filter)>();
			var show = match.OnMessage;
			match.OnMessage = (account, message) =>
			{
				if (account != null && message is SequenceMessage { Message: SelectionMessage request })
				{
					var filters = match.IsTutorial ? ((IronPlayer)match.GetPlayerEntity(account)).playerSelectionFilter.GetValidSelectionfilter(request) : null;
					var filter = filters?.FirstOrDefault()?.GetAttributes(request).ToDictionary(a => names[a.Name], a => a.Value) ?? new Dictionary<string, object>();
					open[request.Counter] = (request, filter);
					if (filter.Count > 0)
						output.WriteLine($"player {account} filter: {JSON.ToJSON(filter)}");
				}
				show(account, message);
				if (message is SequenceMessage { Message: MatchResults } && !string.IsNullOrEmpty(((IronMatchInitData)match.matchInitData).scenarioID))
					output.WriteLine("scenario: " + JSON.ToJSON(new Dictionary<string, object> {
						["Objectives"] = match.Playmat.GetAttributeValue(IronAttributes.Objectives, new Objective[0]),
						["CompletedObjectives"] = match.Playmat.GetAttributeValue(IronAttributes.CompletedObjectives, new int[0]),
						["CompletedScenarioTasks"] = match.Playmat.GetAttributeValue(IronAttributes.CompletedScenarioTasks, false),
						["GameOverReason"] = match.Playmat.GetAttributeValue(IronAttributes.GameOverReason, (string)null),
						["OverrideWinner"] = match.Playmat.GetAttributeValue(IronAttributes.OverrideWinner, AccountID.Empty) }));
			};
			return reply => Program.Counter(reply) is not int counter ? null
				: !match.HasPendingResponse(counter) || !open.TryGetValue(counter, out var o) ? $"refused: no open request has counter {counter}"
				: Program.Refuses(reply, o.request) is string why ? "refused: " + why
				: Drops(reply, o.request, o.filter) ? "the scenario's filter drops: " + JSON.ToJSON(reply) : null;
		}

		static bool Drops(object reply, SelectionMessage request, Dictionary<string, object> filter)
		{
			int counter = request.Counter;
			object Get(string a, string b) => filter.GetValueOrDefault(a) ?? filter.GetValueOrDefault(b);
			var selector = Get("FilterSelectionStepOne", "ForceSelectionStepOne") as EntityID;
			var choice = Get("FilterSelectionStepTwo", "ForceSelectionStepTwo") as EntityID;
			bool done = Get("FilterDone", "ForceDone") is true;
			switch (reply)
			{
				case SelectionWithTargets s when s.counter == counter:
					var picked = s.selection?.targetResponses.OfType<EntityListTargetResponse>().SelectMany(r => r.EntityList).ToList() ?? new List<EntityID>();
					if (filter.GetValueOrDefault("ForceSelectionList") is List<string> order)
						return !picked.Select(p => p.ToString()).SequenceEqual(order);
					return done ? picked.Any() : (selector != null && s.selection?.entityID != selector) || (choice != null && !picked.Contains(choice));
				case MoveSelection m when m.Counter == counter:
					if (filter.GetValueOrDefault("FilterManySelectionStepOne") is EntityID[] many && m.Selection?.unitsToMove.All(many.Contains) != true)
						return true;
					return done ? m.Selection != null : (selector != null && m.Selection?.unitsToMove.Contains(selector) != true) || (choice != null && m.Selection?.destination != choice);
				case GameCustomChoice c when c.counter == counter:
					return Get("FilterIntChoice", "ForceIntChoice") is int wanted && wanted != -1 && c.choice != Math.Min(wanted, (request as IntChoiceRequired)?.amount ?? wanted);
			}
			return false;
		}
	}
}
