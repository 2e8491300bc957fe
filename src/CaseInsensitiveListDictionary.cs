/*
 * Groups items under names that are compared case-insensitively by storing each one under
 * name.ToLower(). So Add(x, "Foo") and Add(y, "FOO") share the list that GetList("foo") returns.
 * Count is the number of distinct names, not items, and an unknown name gives null.
 */
using System;
using System.Collections.Generic;

internal class CaseInsensitiveListDictionary<T>
{
	private Dictionary<string, List<T>> lists = new Dictionary<string, List<T>>();

	internal void Clear()
	{
		lists.Clear();
	}

	internal int Count
	{
		get
		{
			return lists.Count;
		}
	}

	internal void Add(T item, string name)
	{
		string key = name.ToLower();

		if (!lists.ContainsKey(key))
			lists.Add(key, new List<T>());

		lists[key].Add(item);
	}

	internal List<T> GetList(string name)
	{
		List<T> thisListLower;
		if (lists.TryGetValue(name.ToLower(), out thisListLower))
			return thisListLower;
		return null;
	}

	internal IEnumerable<List<T>> AllLists
	{
		get
		{
			foreach (string key in lists.Keys)
				yield return lists[key];
		}
	}
}
