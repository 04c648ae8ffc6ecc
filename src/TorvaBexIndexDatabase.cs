/*
 * An indexed list of assets (sprites of a character, map icons): the items by index and their count.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TorvaBexIndexDatabase<T>
{
	public List<T> Items = new List<T>();

	public int Count => Items.Count;
}
