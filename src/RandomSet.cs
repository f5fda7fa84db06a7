/*
 * A bag of integer values with weights to draw from. roll draws one value with a chance
 * proportional to its weight and, unless replacement is set, takes it out of the bag; use takes a
 * value out without drawing. reset puts every taken value back, clear empties the bag.
 * singleInRange draws a number between min and max, both included.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomSet
{
	private class Entry
	{
		public int value;
		public int weight;
		public bool taken;
	}

	public bool replacement = false;

	private List<Entry> entries = new List<Entry>();

	public static int singleInRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	public void add(int value, int weight)
	{
		Entry entry = new Entry();
		entry.value = value;
		entry.weight = weight;
		entries.Add(entry);
	}

	/// <summary>
	/// Adds every value from min to max (both included), each with weight 1.
	/// </summary>
	public void addIntRange(int min, int max)
	{
		for (int value = min; value <= max; value++)
		{
			add(value, 1);
		}
	}

	/// <summary>
	/// The number of values still in the bag.
	/// </summary>
	public int count()
	{
		int available = 0;
		foreach (Entry entry in entries)
		{
			if (!entry.taken)
			{
				available++;
			}
		}
		return available;
	}

	public int roll()
	{
		return roll(false);
	}

	/// <summary>
	/// Draws a value; -1 when the bag is empty. debug logs the drawn value.
	/// </summary>
	public int roll(bool debug)
	{
		int total = 0;
		foreach (Entry entry in entries)
		{
			if (!entry.taken)
			{
				total += entry.weight;
			}
		}
		Entry drawn = null;
		if (total > 0)
		{
			int pick = Random.Range(0, total);
			foreach (Entry entry in entries)
			{
				if (entry.taken)
				{
					continue;
				}
				if (pick < entry.weight)
				{
					drawn = entry;
					break;
				}
				pick -= entry.weight;
			}
		}
		else
		{
			// Only zero weights left: any of them may come out.
			List<Entry> available = entries.FindAll(e => !e.taken);
			if (available.Count > 0)
			{
				drawn = available[Random.Range(0, available.Count)];
			}
		}
		if (drawn == null)
		{
			return -1;
		}
		if (!replacement)
		{
			drawn.taken = true;
		}
		if (debug)
		{
			Debug.Log("RandomSet rolled " + drawn.value);
		}
		return drawn.value;
	}

	/// <summary>
	/// Takes the value out of the bag without drawing and returns it; -1 is ignored.
	/// </summary>
	public int use(int value)
	{
		if (value == -1)
		{
			return value;
		}
		Entry entry = entries.Find(e => e.value == value && !e.taken);
		if (entry != null)
		{
			entry.taken = true;
		}
		return value;
	}

	public void reset()
	{
		foreach (Entry entry in entries)
		{
			entry.taken = false;
		}
	}

	public void clear()
	{
		entries.Clear();
	}
}
