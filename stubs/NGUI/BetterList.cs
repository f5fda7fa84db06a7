// Stand-in for NGUI's BetterList<T>: a growable list with a public size.
using System.Collections.Generic;

public class BetterList<T>
{
	List<T> mList = new List<T>();

	public int size { get { return mList.Count; } }

	public void Add(T item)
	{
		mList.Add(item);
	}

	public bool Contains(T item)
	{
		return mList.Contains(item);
	}
}
