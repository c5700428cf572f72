using System;
using System.Collections.Generic;
using System.IO;
using IronCanis.match;
using IronCanis.networking.protobuf;

namespace IronCanis.Example
{
	/// <summary>Reloads a saved game as the client did: the saved IronGameState, with IsReconnect set, on the init data built from the same arguments.</summary>
	public static class SaveGame
	{
		public static IronMatchInitData Load(Dictionary<string, string> opts, IronMatchInitData initData)
		{
			if (opts.TryGetValue("load", out var file))
			{
				try
				{
					if (IronGameState.Parser.ParseFrom(initData.ironGameState = File.ReadAllBytes(file)).Configuration == null)
						throw new IOException("it holds no game");
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { throw new ArgumentException($"--load {file} is not a saved game: {e.Message}"); }
				initData.IsReconnect = true;
			}
			return initData;
		}
	}
}
