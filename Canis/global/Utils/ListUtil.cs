using System;
using System.Collections.Generic;
using System.Linq;

namespace Utils
{
	public static class ListUtil
	{
		public static IEnumerable<T> Only<T>(this T item)
		{
			yield return item;
		}

		public static bool IsEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

		// Shuffles list[startIndex..] in place; the same seed gives the same order.
		public static void Shuffle<T>(this IList<T> list, int startIndex, int seed) => shuffle(list, startIndex, new Random(seed));

		// Shuffles the whole list in place, with random when given, else with a new Random(seed).
		public static void Shuffle<T>(this IList<T> list, int seed, Random random = null) => shuffle(list, 0, random ?? new Random(seed));

		// Shuffles the whole list in place with the Random of the match running on this thread (Match sets it), so a
		// reloaded game shuffles as the saved one did and matches on other threads draw apart.
		public static void Shuffle<T>(this IList<T> list) => shuffle(list, 0, random);

		[ThreadStatic] internal static Random random;

		static void shuffle<T>(IList<T> list, int startIndex, Random random)
		{
			for (int i = list.Count - 1; i > startIndex; i--)
			{
				int j = random.Next(startIndex, i + 1);
				(list[i], list[j]) = (list[j], list[i]);
			}
		}

		public static int FirstIndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			int i = 0;
			foreach (T item in items)
			{
				if (predicate(item)) return i;
				i++;
			}
			return -1;
		}

		public static int LastIndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			int i = 0, last = -1;
			foreach (T item in items)
			{
				if (predicate(item)) last = i;
				i++;
			}
			return last;
		}

		// All subsets of set, the empty one included.
		public static IEnumerable<HashSet<T>> Combinations<T>(HashSet<T> set)
		{
			T[] items = set.ToArray();
			for (long mask = 0; mask < 1L << items.Length; mask++)
				yield return new HashSet<T>(items.Where((item, i) => (mask & (1L << i)) != 0));
		}
	}
}
