using System.Collections.Generic;
using System.IO;
using IronCanis.match;

namespace IronCanis.Example
{
	/// <summary>Reloads a saved game as the client did: the saved IronGameState, with IsReconnect set, on the init data built from the same arguments.</summary>
	public static class SaveGame
	{
		public static IronMatchInitData Load(Dictionary<string, string> opts, IronMatchInitData initData)
		{
			if (opts.TryGetValue("load", out var file))
			{
				initData.ironGameState = File.ReadAllBytes(file);
				initData.IsReconnect = true;
			}
			return initData;
		}
	}
}
