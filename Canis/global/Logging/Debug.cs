/*
 * Writes errors and exceptions to the console's standard error stream.
 */
using System;

namespace Logging
{
	public static class Debug
	{
		public static void LogError(string message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}
}
