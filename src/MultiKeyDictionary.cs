/*
 * Two-level dictionary where an outer key maps to an inner dictionary, and reading through the
 * indexer creates an empty inner dictionary on first use.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if (!ContainsKey(key))
			{
				Add(key, new Dictionary<T2, T3>());
			}
			TryGetValue(key, out var value);
			return value;
		}
	}

	public bool ContainsKey(T1 key1, T2 key2)
	{
		TryGetValue(key1, out var value);
		// An absent outer key leaves value null, so this returns false without adding an inner
		// dictionary.
		if (value == null)
		{
			return false;
		}
		return value.ContainsKey(key2);
	}
}
