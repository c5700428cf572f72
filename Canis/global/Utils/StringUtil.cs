/*
 * Joins a sequence's items into text, separated by ", " unless another separator is given.
 */
using System.Collections.Generic;

namespace Utils
{
	public static class StringUtil
	{
		public static string JoinString<T>(this IEnumerable<T> items, string separator = ", ") => string.Join(separator, items);
	}
}
