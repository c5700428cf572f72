using System;
using System.Collections.Generic;
using System.Linq;
using Canis.json;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.match;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using IronCanis.networking.protobuf;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using dwd.core.match.messages.outgoing;

namespace IronCanis.Example
{
	/// <summary>Does what the Unity client did: builds the init data, runs the match, prints what it sends and hands typed replies back.</summary>
	public static class Program
	{
		const string Usage = @"usage: dotnet run --project example -- [options]
  --players N          3 to 6 seats (default 3)
  --human S,..         seats played from the console (default none)
  --level L,..         each AI seat's level: 1 easy, 2 medium, 3 hard (default 2)
  --personality P,..   Balanced, Aggressive, Defensive, Offensive, Builder (default Balanced)
  --house H,..         each seat's starting house, or None for a random one (default None)
  --vassal S,..        vassal seats
  --castles N          castles to win (default 7)
  --rounds N           rounds (default 10)
  --seed N             the game's seed (default 1)
  --tides --affc --adwd   Tides of Battle, A Feast For Crows, A Dance With Dragons
  --scenario ID        a tutorial or campaign (Tutorial01, Tutorial02, Tutorial02Reload, Tutorial03, Campaign01..Campaign10)
                       with seat 0 played from the console; takes --seed only
  --load FILE          go on with a saved game (savedGames/Skirmish.json or <scenario>.json), given the arguments it was started with
  --online             play through AsmodeeMatch and the Asmodee server stand-in (one --human seat)
  --reconnect N        online: leave after turn index N and reconnect from the server's state";

		public static int Main(string[] args)
		{
			if (args.Contains("--help"))
			{
				Console.WriteLine(Usage);
				return 0;
			}
			Dictionary<string, string> opts;
			try { opts = Parse(args); }
			catch (ArgumentException e) { Console.Error.WriteLine(e.Message + "\n" + Usage); return 2; }

			IronMatchInitData initData;
			// A scenario builds its own init data and reads only --seed from the options. A bad
			// number there gives a FormatException, caught below with exit code 2.
			try { initData = SaveGame.Load(opts, opts.TryGetValue("scenario", out var id) ? Scenario.BuildInitData(id, int.Parse(opts.GetValueOrDefault("seed", "1"))) : BuildInitData(opts)); }
			catch (Exception e) when (e is ArgumentException || e is FormatException) { Console.Error.WriteLine(e.Message + "\n" + Usage); return 2; }
			if (opts.ContainsKey("online"))
				return Online.Play(opts, initData, Console.In, Console.Out);
			return Play(new IronMatch((int)initData.GameID._ID), initData, Console.In, Console.Out);
		}

		public static Dictionary<string, string> Parse(string[] args)
		{
			var opts = new Dictionary<string, string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (!args[i].StartsWith("--"))
					throw new ArgumentException("unexpected " + args[i]);
				string key = args[i].Substring(2);
				// Only these four are flags. Any other option takes the next argument even if it
				// starts with "--", so "--seed --tides" sets the seed to "--tides". A repeated
				// option keeps its last value.
				bool flag = key == "tides" || key == "affc" || key == "adwd" || key == "online";
				if (!flag && i + 1 >= args.Length)
					throw new ArgumentException("--" + key + " needs a value");
				opts[key] = flag ? "True" : args[++i];
			}
			return opts;
		}

		static List<string> SeatValues(Dictionary<string, string> opts, string key, int count, string dflt)
		{
			var values = opts.TryGetValue(key, out var v) ? v.Split(',').ToList() : new List<string>();
			while (values.Count < count)
				values.Add(values.Count > 0 && key != "house" ? values[values.Count - 1] : dflt);
			return values;
		}

		public static IronMatchInitData BuildInitData(Dictionary<string, string> opts)
		{
			int Int(string key, int dflt) => opts.TryGetValue(key, out var v) ? int.Parse(v) : dflt;
			int players = Int("players", 3);
			if (players < 3 || players > 6)
				throw new ArgumentException("--players takes 3 to 6");
			// A non-numeric seat throws FormatException, which Main catches.
			var humans = opts.TryGetValue("human", out var h) ? h.Split(',').Select(int.Parse).ToHashSet() : new HashSet<int>();
			var vassals = opts.TryGetValue("vassal", out var vs) ? vs.Split(',').Select(int.Parse).ToHashSet() : new HashSet<int>();
			var levels = SeatValues(opts, "level", players, "2");
			var personalities = SeatValues(opts, "personality", players, "Balanced");
			var houses = SeatValues(opts, "house", players, "None");
			void Refuse(bool bad, string message) { if (bad) throw new ArgumentException(message); }
			Refuse(humans.Concat(vassals).Any(seat => seat < 0 || seat >= players), $"--human and --vassal take seats 0 to {players - 1}");
			Refuse(humans.Overlaps(vassals), "a seat can't be both --human and --vassal");
			// At least one seat must stay outside the vassals.
			Refuse(vassals.Count >= players, "--vassal leaves no seat to command the vassals");
			// Every seat's level is checked, human and vassal seats included.
			Refuse(levels.Any(l => int.Parse(l) < 1 || int.Parse(l) > 3), "--level takes 1 to 3");
			Refuse(opts.ContainsKey("affc") && players > 4, "--affc has four houses: --players takes 3 or 4");
			Refuse(opts.ContainsKey("affc") && (opts.ContainsKey("adwd") || vassals.Count > 0), "--affc can't be played with --adwd or --vassal");
			Refuse(opts.ContainsKey("adwd") && vassals.Count > 0, "--adwd can't be played with --vassal");

			var initData = new IronMatchInitData(new GameID(Int("seed", 1)));
			initData.options["Skirmish"] = "True";
			initData.CastlesToWin = Int("castles", initData.CastlesToWin);
			initData.MaxRounds = Int("rounds", initData.MaxRounds);
			initData.TidesOfBattle = opts.ContainsKey("tides");
			initData.FeastForCrows = opts.ContainsKey("affc");
			initData.DanceWithDragons = opts.ContainsKey("adwd");
			initData.ironPlayers = new List<IronPlayerMatchInitData>();
			for (int seat = 0; seat < players; seat++)
			{
				// Accounts are seat + 1, so seat 0 is account 1.
				var account = new AccountID(seat + 1);
				// The vassal check comes first, and vassals get level 0.
				var player = vassals.Contains(seat) ? new IronPlayerMatchInitData(0, account)
					: humans.Contains(seat) ? new IronPlayerMatchInitData("Seat" + seat, account)
					: new IronPlayerMatchInitData(int.Parse(levels[seat]), account);
				// Names are matched case-insensitively; an unknown one throws ArgumentException,
				// which gives the usage text.
				player.StartingHouse = Enum.Parse<FamilyHouses>(houses[seat], true);
				player.Personality = Enum.Parse<IronAIPlayer.Types.Personality>(personalities[seat], true);
				initData.ironPlayers.Add(player);
			}
			return initData;
		}

		/// <summary>Reads a typed line: false at the end of input; a line that isn't JSON is said so and gives null.</summary>
		public static bool ReadReply(System.IO.TextReader input, System.IO.TextWriter output, out object reply)
		{
			reply = null;
			string line = input.ReadLine();
			if (line == null)
				return false;
			try { reply = JSON.Deserialize(line); } catch (Exception) { }
			if (reply == null)
				output.WriteLine("not JSON: " + line);
			return true;
		}

		/// <summary>The client offered only what the request lists: why a reply isn't one of those (another kind of reply; an entity, target, button, amount,
		/// destination or unit not offered; no entity or fewer targets than a forced request needs), or null.</summary>
		public static string Refuses(object reply, SelectionMessage request)
		{
			string Ids(IEnumerable<EntityID> ids) => "[" + string.Join(", ", ids) + "]";
			switch (request, reply)
			{
				case (ReorderTargetsRequired r, SelectionWithTargets s):
					// The reply must be a permutation of every offered id, with groups in
					// nondecreasing order. For [[5,7],[3]], 7,5,3 passes but 3,5,7 doesn't. An id
					// in two groups counts in the first.
					var tied = r.targetList.SelectMany(t => t).OrderBy(id => id._ID);
					var order = (s.selection?.targetResponses?.Count == 1 ? s.selection.targetResponses[0] as EntityListTargetResponse : null)?.EntityList;
					var groups = order?.Select(id => r.targetList.FindIndex(g => g.Contains(id))).ToList();
					return s.selection?.entityID != null && order != null && order.OrderBy(id => id._ID).SequenceEqual(tied) && groups.SequenceEqual(groups.OrderBy(g => g)) ? null
						: $"the reply names an entity and lists {Ids(tied)}, each once, the groups of {JSON.ToJSON(r.targetList)} in that order (any order within a group)";
				case (SelectionWithTargetsRequired r, SelectionWithTargets s):
					var entity = s.selection?.entityID;
					if (entity == null)
						return r.Forced ? "the request is forced: choose one of " + Ids(r.TargetMap.Keys) : null;
					if (!r.TargetMap.TryGetValue(entity, out var infos))
						return $"{entity} is not offered: choose one of {Ids(r.TargetMap.Keys)}";
					if (s.selection.targetResponses?.Count != infos.Length)
						return $"{entity} takes {infos.Length} target list(s)";
					for (int i = 0; i < infos.Length; i++)
					{
						var info = (EntityListTargetInformation)infos[i];
						var picked = (s.selection.targetResponses[i] as EntityListTargetResponse)?.EntityList ?? new List<EntityID>();
						string wrong = picked.Where(id => !info.ValidTargets.Contains(id)).Select(id => id?.ToString() ?? "null").FirstOrDefault();
						// More than NumberToSelect is always refused; the minimum applies only to
						// forced targets.
						if (wrong != null || picked.Count > info.NumberToSelect || info.Forced && picked.Count < info.MinimumToSelect)
							return $"{(wrong != null ? wrong + " is not offered: " : "")}{entity} takes {(info.Forced ? info.MinimumToSelect : 0)} to {info.NumberToSelect} of {Ids(info.ValidTargets)}";
					}
					return null;
				case (MoveSelectionRequired r, MoveSelection m):
					var units = m.Selection?.unitsToMove?.OrderBy(id => id._ID).ToList();
					// Units match a key as a set, whatever their order. A null selection is
					// accepted.
					var key = r.TargetMap.FirstOrDefault(k => units != null && k.entityIds.OrderBy(id => id._ID).SequenceEqual(units));
					if (m.Selection == null || (key?.targetInfo as EntityListTargetInformation)?.ValidTargets.Contains(m.Selection.destination) == true)
						return null;
					return key == null ? "those units are not offered together" : $"{m.Selection.destination} is not offered: choose one of {Ids(((EntityListTargetInformation)key.targetInfo).ValidTargets)}";
				case (CustomChoiceRequired r, GameCustomChoice c):
					return c.choice >= 0 && c.choice < r.Buttons.Count() ? null : $"button {c.choice} is not offered: choose 0 to {r.Buttons.Count() - 1}";
				case (IntChoiceRequired r, GameCustomChoice c):
					return c.choice >= 0 && c.choice <= r.amount ? null : $"{c.choice} is not offered: choose 0 to {r.amount}";
			}
			// A dictionary here means the reader didn't know the reply's name.
			return reply is Dictionary<string, object> d ? $"no reply is named {d.GetValueOrDefault("name") ?? "(no name)"}" : $"a {reply.GetType().Name} doesn't answer a {request.GetType().Name}";
		}

		/// <summary>The counter a reply answers: a typed reply's, or a "counter" in a reply whose name the JSON reader doesn't know (IronMatch.Write takes both).</summary>
		public static int? Counter(object reply) => reply is ISelectionCounter s ? s.GetCounter()
			: reply is Dictionary<string, object> d && d.TryGetValue("counter", out var c) ? Convert.ToInt32(c) : null;

		public static int Play(IronMatch match, IronMatchInitData initData, System.IO.TextReader input, System.IO.TextWriter output)
		{
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "savedGames")); // the client's install had the folder its saves go to
			match.OnMessage = (account, message) => output.WriteLine($"{(account == null ? "all" : "player " + account)}: {JSON.ToJSON(message)}");
			var refuses = Scenario.Attach(match, output);
			match.Configure(initData, Scenario.BuildAction(match, initData));
			match.InitPVEGame();
			// A reconnect skips Start, because the state comes from the init data.
			if (!initData.IsReconnect)
				match.Start();
			var thread = match.GetThread("match");
			for (thread.Run(); !thread.IsEmpty; thread.Run()) // each pass is the client's frame: the thread takes the reply written last
			{
				// Input ended before the match did: exit code 1, and no results are printed.
				if (!ReadReply(input, output, out object reply))
					return 1;
				if (reply == null)
					continue;
				// A refused reply is never written to the match. The continue still runs the
				// thread again before the next line is read.
				if (refuses(reply) is string why)
				{
					output.WriteLine(why);
					continue;
				}
				match.Write(reply);
			}
			var results = match.GetMatchResults();
			output.WriteLine("Results:");
			foreach (var p in results.players)
				output.WriteLine($"  {p.house,-10} castles {p.castles}, land {p.totalLand}, supply {p.supply}{(p.didWin ? "  winner" : "")}");
			foreach (var p in results.players)
			{
				// Each result's player must be an IronPlayer; otherwise the cast throws.
				var done = ((IronCanis.match.entities.IronPlayer)match.GetPlayerEntity(p.accountID)).achievements.CompletedAchievements();
				output.WriteLine($"  {p.house,-10} achievements: {(done.Any() ? string.Join(", ", done) : "none")}");
			}
			return 0;
		}
	}
}
