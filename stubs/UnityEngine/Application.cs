// Stand-in for UnityEngine.Application (Unity engine): only persistentDataPath.
// It is $IRONCANIS_DATA when set, else <local app data>/IronCanis, else the current directory.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("IRONCANIS_DATA");
				if (!string.IsNullOrEmpty(dir)) return dir;
				string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				return string.IsNullOrEmpty(local) ? Directory.GetCurrentDirectory() : Path.Combine(local, "IronCanis");
			}
		}
	}
}
